/*
 * Places the goalkeeper at random before each shot and plays its dive after a delay.
 * placementAleatoire must run first because it chooses the animation Jump plays and rearms the
 * one-time save sound.
 */
using UnityEngine;
using System.Collections;

public class Gardien : MonoBehaviour
{
    public float fDelayBeforeJump;
    public string[] tsAnimNames;
    public float[] possibleX;

    public float jumpForce = 1.0f;
    public float jumpSideForce = 200.0f;


    public Animator aniSolver;
    public GameObject goParent;

    private string sAnimToPlay;

    private bool bHasPlaySound;

    private float yInit;

    void OnEnable()
    {
        yInit = transform.position.y;
    }

    public void placementAleatoire()
    {
        bHasPlaySound = false;
        StartCoroutine(DelayPlacement(0.1f));
    }

    IEnumerator DelayPlacement(float _fDelay)
    {
        yield return new WaitForSeconds(_fDelay);
        
        // r picks both the x position and, except at r 1, the animation; at r 1 one of the first
        // three animations is drawn, so tsAnimNames needs at least three entries and as many as
        // possibleX.
        int r = Random.Range(0, possibleX.Length);
        
        if (r == 1)
            sAnimToPlay = tsAnimNames[Random.Range(0, 3)];
        else
            sAnimToPlay = tsAnimNames[r];

        aniSolver.StopPlayback();
        aniSolver.Play("Wait", 0, 0);
        transform.localPosition = Vector3.zero;
        Vector3 pos = transform.position;
        pos.x = possibleX[r];
        pos.y = yInit;
        goParent.transform.position = pos;
    }

    public void Jump()
    {
        StartCoroutine(DelayJump(fDelayBeforeJump));
    }

    IEnumerator DelayJump(float _fDelay)
    {
        yield return new WaitForSeconds(_fDelay);
        aniSolver.Play(sAnimToPlay,0, 0f);
    }

    public void OnCollisionEnterRelayed(object _obj)
    {
        Collision col = (Collision)_obj;
        // The save sound plays once per placement, on the first relayed contact with layer 10.
        if (!bHasPlaySound)
        {
            if (col.gameObject.layer == 10)
            {
                bHasPlaySound = true;
                GameManager.Instance.soundManager.PlaySound(SoundManagerDatas.SoundNames.BALLSTOPBYGOAL, 1, 1, 0, false);
            }
        }
    }
}
