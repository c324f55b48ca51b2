/*
 * Moves the shot ball with physics and reports whether it scored. A delegate holds the current
 * per-frame state: Idle until Reinit, then waiting, then flying after shootAt's delayed launch.
 * FixedUpdate adds curl until the first contact and can pin the ball's depth once the goal is hit.
 * Triggers, or the ball resting more than a second into flight, end the shot through BallWin,
 * which raises evtBallWin once per shot. Reinit must run before any shot because it caches the
 * body, transform and start position.
 */
using UnityEngine;
using System.Collections;

public class BallMove : MonoBehaviour
{
    private delegate void FState();

    public float fDelayBeforeShoot;
    public DataStaticCollection.EventBool evtBallWin; // (hasWin)


    public Vector3 target;
    public Vector3 gravityInertia = new Vector3(0, -1.81f, 0);
    float velocity;
    float startZ;
    public float endZ;
    public float endScale = 0.7f;
    float startDistance;
    Rigidbody rgBallBody;
    Transform myTransform;
    /// <summary>
    /// The visible ball: WaitForShoot and Fly copy this body's position and rotation onto it each
    /// frame and shrink it with depth.
    /// </summary>
    public Transform ballTransform;
    Vector3 vInitPos;

    /// <summary>
    /// Enter methods swap this delegate and call it at once, so the new state also runs in the
    /// frame of the switch.
    /// </summary>
    private FState StateMethod;
    public float fPowerPercent;
    public Transform trsfFloor;

    private Vector3 vCurVelocity;
    private Vector3 vLastPos;

    private float fTimer;
    public float fMagnusPower;
    private bool bForceAddZ = false;


    private Vector3 vRecord;
    private Transform trsfRecord;

    private bool bKeepZ;

    private float fCurAvancement;
    private float fMagnusEffect;
    private float fShootForce;

    private Vector3 vIdentity;

    private bool bHasWin = false;
    private bool bGameEnded = false;
    private bool bHasPlaySound = false;



    private bool bVariablesInit = false;

    public void Reinit()
    {
        if (!bVariablesInit)
        {
            bVariablesInit = true;
            vIdentity = Vector3.one;
            rgBallBody = rigidbody;
            myTransform = transform;
            vInitPos = myTransform.position;
            gravityInertia = trsfFloor.up * gravityInertia.y;
        }


        bHasPlaySound = false;
        bGameEnded = false;
        bHasWin = false;
        bKeepZ = false;
        bForceAddZ = false;
        StateMethod = EnterWaitForShoot;
        myTransform.position = vInitPos;
        ballTransform.localScale = 0.88f * vIdentity;
        rgBallBody.velocity = Vector3.zero;
        rgBallBody.angularVelocity = Vector3.zero;
        rgBallBody.WakeUp();
    }

    public void Start()
    {
        StateMethod = Idle;
    }

    void Update()
    {
        StateMethod();
    }

    public void SetKeepZ()
    {
        bKeepZ = true;
    }


    public void SetShootPrecision(float _fShootPrecision)
    {
        fPrecision = _fShootPrecision;
    }

    void FixedUpdate()
    {
        if (bForceAddZ)
        {

            // Distance still left to the picked point; the curl flips direction when it falls
            // below half of startDistance, the launch distance to the offset target.
            fCurAvancement = (vRecord - myTransform.position).magnitude;
            // Strength scales with launch force (capped at 1 from 2000 up), the ball's x and
            // fMagnusPower: force 1000 at x 2 gives 0.5 × 2 × fMagnusPower, and at x 0 there is no
            // curl.
            fMagnusEffect = Mathf.Clamp(fShootForce / 2000f, 0, 1) * myTransform.position.x * fMagnusPower * Mathf.Sign((startDistance / 2) - fCurAvancement);

            rgBallBody.AddForce(Vector3.right * -fMagnusEffect * rgBallBody.velocity.magnitude);
            rgBallBody.AddTorque(0, Mathf.Abs(-fMagnusEffect * rgBallBody.velocity.magnitude) * 5, 0);
        }

        // Set by Goal on contact; zeroing z velocity each physics step stops further travel in
        // depth until the next shot clears it.
        if (bKeepZ)
        {
            vCurVelocity = rgBallBody.velocity;
            vCurVelocity.z = 0;
            rgBallBody.velocity = vCurVelocity;
        }
    }

    void Idle()
    {

    }

    void EnterWaitForShoot()
    {
        StateMethod = WaitForShoot;
        StateMethod();
    }

    void WaitForShoot()
    {
        ballTransform.position = myTransform.position;
        // Mathf.Lerp clamps the factor, so the scale runs from 0.88 at startZ to 0.8 at endZ and
        // stays there beyond.
        ballTransform.localScale = Mathf.Lerp(0.88f, 0.8f, (transform.position.z - startZ) / (endZ - startZ)) * vIdentity;
        ballTransform.rotation = myTransform.rotation;
        vCurVelocity = (myTransform.position - vLastPos);
        vLastPos = myTransform.position;
    }

    void EnterFly()
    {
        fTimer = 0;
        StateMethod = Fly;
        StateMethod();
    }

    void Fly()
    {
        ballTransform.position = myTransform.position;
        ballTransform.localScale = Mathf.Lerp(0.88f, 0.8f, (transform.position.z - startZ) / (endZ - startZ)) * vIdentity;
        ballTransform.rotation = myTransform.rotation;
        vCurVelocity = (myTransform.position - vLastPos);
        vLastPos = myTransform.position;


        fTimer += Time.deltaTime;

        // A ball at rest more than a second after launch with no trigger result counts as a miss,
        // since bHasWin is false here.
        if (rgBallBody.IsSleeping() && !bHasWin && fTimer > 1)
        {
            BallWin(bHasWin);
        }
    }





    public float fPrecision;

    IEnumerator DelayShoot(float _fDelay, Vector3 destination, Transform trsfTarget, float _fPrecision)
    {
        yield return new WaitForSeconds(_fDelay);
        GameManager.Instance.soundManager.PlaySound(SoundManagerDatas.SoundNames.PLAYERSHOOTBALL, 1, 1, 0, false);
        bKeepZ = false;
        vRecord = destination;
        trsfRecord = trsfTarget;
        bForceAddZ = true;
        myTransform.position = vInitPos;
        target = destination;
        // Jauge precision lies in -2 to 2, so the offset radius reaches 11; precision 0 aims
        // exactly at the picked point.
        fPrecision = _fPrecision*5.5f;
        float fOffSetLength = Mathf.Abs(fPrecision);
        float fRandX = Random.Range(-fOffSetLength, fOffSetLength);
        // x is random and y the positive root, so the offset lies on the upper half of a circle:
        // radius 1.1 with x 0.66 gives y 0.88.
        float fY = Mathf.Sqrt(Mathf.Pow(fOffSetLength, 2) - Mathf.Pow(fRandX, 2));
        Vector3 vOffSet = new Vector3(fRandX, fY, 0);
        target += vOffSet;

        myTransform.LookAt(target);

        startDistance = (target - myTransform.position).magnitude;

        rgBallBody.velocity = Vector3.zero;
        rgBallBody.angularVelocity = Vector3.zero;
        // Force grows with distance to the target; this single ForceMode.Force call acts for one
        // physics step.
        fShootForce = (target - myTransform.position).magnitude * fPowerPercent;
        rgBallBody.AddForce(myTransform.forward
                            * fShootForce
                            , ForceMode.Force);

        startZ = myTransform.position.z;



        StateMethod = EnterFly;
        StateMethod();
    }

    public void shootAt(Vector3 destination, Transform trsfTarget, float _fPrecision)
    {
        StartCoroutine(DelayShoot(fDelayBeforeShoot, destination, trsfTarget, _fPrecision));
    }

    void OnCollisionEnter(Collision collision)
    {
        // Any contact ends the curl for the rest of the shot.
        bForceAddZ = false;
        // Only the first contact with layer 11 or 9 plays a sound per shot; layer 16 plays on
        // every contact, its third argument scaled by speed, 5 giving 0.5, capped at 1.
        if (!bHasPlaySound)
        {
            if (collision.gameObject.layer == 11)
            {
                bHasPlaySound = true;
                GameManager.Instance.soundManager.PlaySound(SoundManagerDatas.SoundNames.BALLTOUCHFILET, 1, 1, 0, false);
            }
            else if (collision.gameObject.layer == 9)
            {
                bHasPlaySound = true;
                GameManager.Instance.soundManager.PlaySound(SoundManagerDatas.SoundNames.BALLTOUCHPOTEAU, 1, 1, 0, false);
            }
        }
        if (collision.gameObject.layer == 16)
        {
            GameManager.Instance.soundManager.PlaySound(SoundManagerDatas.SoundNames.BALLTOUCHPOTEAU, 1, Mathf.Clamp(rgBallBody.velocity.magnitude/10, 0, 1),0, false);
        }
    }


    private void BallWin(bool _b)
    {
        // Only the first result after Reinit is reported; later triggers or the rest check are
        // ignored until Reinit clears bGameEnded.
        if (!bGameEnded)
        {
            StateMethod = EnterWaitForShoot;
            bGameEnded = true;
            bHasWin = _b;
            if (evtBallWin != null){
                evtBallWin(_b);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 8)
        {
            BallWin(true);
        }
        else if (other.gameObject.layer == 14)
        {
            BallWin(false);
        }
    }
}
