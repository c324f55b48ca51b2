/*
 * Turns a looping audio clip into the shot's timing gauge: SetDifficulty picks one of thirteen
 * clips, StartJauge plays it, and while started Update maps the playback position to precision
 * until StopJauge halts both.
 */
using UnityEngine;

public class Jauge : MonoBehaviour
{
    public Vector2 xcursor = new Vector2(-2.36f, 2.36f); // cursor x min and max
    public Transform cursor;

    protected bool isStarted = false;
    private float clipLength;
    public float precision;
    protected float startTime;

    public SpriteRenderer jaugeSprite;
    public SpriteRenderer cursorSprite;

    SoundManagerDatas.SoundNames curSoundName;

    private float fPicth = 0;

    void Update()
    {
        if (isStarted)
        {
            // Playback fraction 0 to 1 maps to precision -2 to 2, with 0 at mid-clip: 0.6 s into a
            // 1.5 s clip gives (0.4 - 0.5) × 4 = -0.4.
            precision = ((GameManager.Instance.soundManager.GetAudioSourceTime(curSoundName) / clipLength) - .5f)*4;
            
        }
    }


    public void SetDifficulty(int _iDifficulty)
    {
        // Values outside 0 to 12 match no case and keep the previous clip.
        switch (_iDifficulty)
        {
            case 0:
                curSoundName = SoundManagerDatas.SoundNames.JAUGE_0;
                break;
            case 1:
                curSoundName = SoundManagerDatas.SoundNames.JAUGE_1;
                break;
            case 2:
                curSoundName = SoundManagerDatas.SoundNames.JAUGE_2;
                break;
            case 3:
                curSoundName = SoundManagerDatas.SoundNames.JAUGE_3;
                break;
            case 4:
                curSoundName = SoundManagerDatas.SoundNames.JAUGE_4;
                break;
            case 5:
                curSoundName = SoundManagerDatas.SoundNames.JAUGE_5;
                break;
            case 6:
                curSoundName = SoundManagerDatas.SoundNames.JAUGE_6;
                break;
            case 7:
                curSoundName = SoundManagerDatas.SoundNames.JAUGE_7;
                break;
            case 8:
                curSoundName = SoundManagerDatas.SoundNames.JAUGE_8;
                break;
            case 9:
                curSoundName = SoundManagerDatas.SoundNames.JAUGE_9;
                break;
            case 10:
                curSoundName = SoundManagerDatas.SoundNames.JAUGE_10;
                break;
            case 11:
                curSoundName = SoundManagerDatas.SoundNames.JAUGE_11;
                break;
            case 12:
                curSoundName = SoundManagerDatas.SoundNames.JAUGE_12;
                break;

        }
    }
    public void StartJauge()
    {
        // Needs SetDifficulty first, since it reads curSoundName; the length is cached for
        // Update's division.
        clipLength = GameManager.Instance.soundManager.GetClipLength(curSoundName);
        // The fourth argument is a fresh random value from 0 to 1 on each start.
        GameManager.Instance.soundManager.PlaySound(curSoundName, 1, 1,Random.Range(0,1f),true);
        isStarted = true;
    }

    public void StopJauge()
    {
        // Clearing the flag first leaves precision at its last computed value for GameManager to
        // read.
        isStarted = false;
        GameManager.Instance.soundManager.StopSound(curSoundName);
    }
}
