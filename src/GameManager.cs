/*
 * Runs each shot as a state machine whose State setter starts the next step. StartGame resets the
 * ball, player, gauge and markers, then enters PickPoints. Each tap there asks the interface
 * whether it hit the GUI; the answer, in OnCursorOverGUIAnswer, raycasts it, plays a voice line
 * and places a marker. The fourth point becomes the target, and after timeToWait the gauge starts.
 * The next tap stops it, lights the scene, and after another wait the player animates and the ball
 * is shot. BallMove's result comes back in OnBallWin: a goal adds points and replays; a miss
 * writes the final score and shows the quiz, or replays in tutorial mode.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
    public enum States {
        Init,
        PickPoints,
        PickPrecision,
        WaitBeforePickPrecision,
        WaitBeforeShoot,
        Shoot
    }

    public GameObject goGameElements;
    public Gardien gardien;
    public SpriteAnimator joueur;
    public Jauge jauge;
    public TouchManager touchManager;
    public SoundManager soundManager;
    public SpriteRenderer[] targets;
    public BallMove ballMove;
    public Camera camCurCamera;

    public float timeToWait = 1f;

    States state;

    private int iCurDifficulty;

    private int pickedPoints = 0;
    private Vector3 pickedPosition = Vector3.zero;
    private Transform pickedTransform;

    private float pickedPrecision = 0;


    private int iGameStep;
    private bool bTutorialMode;

    private Vector3 pointRecordedPosition;

    private int iScore;
    private int iBonusSpeed;


    private float fTimeWhenGameStarted;

     //  -------------   SINGLETONESQUE   -------------
    static GameManager instance;
    /// <summary>
    /// Finds the scene's GameManager on first use and caches it; with none active it logs an error
    /// and returns null.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = (GameManager)FindObjectOfType(typeof(GameManager));

                if (!instance)
                {
                    Debug.LogError("There needs to be one active GameManager script on a GameObject in your scene.");
                }
            }

            return instance;
        }
    }

    States State
    {
        get
        {
            return state;
        }

        // Assigning runs the new state's entry action at once; Init has no case and only stores
        // the value.
        set
        {
            state = value;
            switch (state)
            {
                case States.PickPoints:
                    gardien.placementAleatoire();
                    pickedPoints = 0;
                    break;

                case States.WaitBeforePickPrecision:
                    StartCoroutine("WaitAndStartJauge");
                    break;

                case States.PickPrecision:
                    jauge.StartJauge();
                    break;

                case States.WaitBeforeShoot:
                    StartCoroutine("WaitAndShoot");
                    break;

                case States.Shoot:
                    Shoot();
                    break;
            }
        }
    }

    protected IEnumerator WaitAndStartJauge()
    {
        yield return new WaitForSeconds(timeToWait);
        State = States.PickPrecision;
    }

    protected IEnumerator WaitAndShoot()
    {
        yield return new WaitForSeconds(timeToWait);
        State = States.Shoot;
        // Shoot is entered first so the player animation starts; BallMove adds its own delay
        // before the ball leaves.
        ballMove.shootAt(pickedPosition, pickedTransform, pickedPrecision);
    }

    public void Touch(Vector3 point)
    {
        // Taps outside PickPoints and PickPrecision are ignored.
        switch (state) {
            case States.PickPoints:
                PickAPoint(point);
                break;

            case States.PickPrecision:
                PickPrecision();
                break;

            default:
                break;
        }
    }

    private void OnCursorOverGUIAnswer(bool _b)
    {
        // Only taps not over the interface count; each advances the tutorial step and is raycast
        // up to 20 units against layers 9, 12 and 15 from the screen point PickAPoint saved.
        if (!_b)
        {
            if (LANROREX_UIEvents.evtMenuTutorialNextStepAnswer != null)
                LANROREX_UIEvents.evtMenuTutorialNextStepAnswer(iGameStep);
            iGameStep += 1;
            Ray cursorToWorldRay = Camera.main.ScreenPointToRay(pointRecordedPosition);
            RaycastHit cursorHitsFieldInfos;
            LayerMask tirLayerMask = (1 << 9) | (1 << 12) | (1 << 15);

            if (Physics.Raycast(cursorToWorldRay, out cursorHitsFieldInfos, 20, tirLayerMask))
            {
                if (cursorHitsFieldInfos.transform.tag == "Gardien")
                {
                    Instance.soundManager.PlaySound(SoundManagerDatas.SoundNames.TIRGARDIEN, 1, 1, 0, false);
                }
                else
                {
                    float fDistKeeper = (gardien.transform.position - cursorHitsFieldInfos.point).magnitude;
                    if (cursorHitsFieldInfos.transform.tag == "But")
                    {
                        // Goal hits within 1.5 units of the keeper get the near-keeper line,
                        // others the on-target line.
                        if (fDistKeeper < 1.5f) //Tir proche gardien
                        {
                            Instance.soundManager.PlaySound(SoundManagerDatas.SoundNames.TIRPROCHEGARDIEN, 1, 1, 0, false);
                        }
                        else//bien centré
                        {
                            Instance.soundManager.PlaySound(SoundManagerDatas.SoundNames.TIROK, 1, 1, 0, false);
                        }

                    }
                    else
                    {
                        // xDist and yDist measure how far the point lies beyond x ±5.8 or outside
                        // y -1 to 3.5, and the larger decides: (6.3, 4.5) gives 0.5 against 1.0
                        // and plays TIRTOP; (-7, 0) gives 1.2 against 0 and plays TIRLEFT.
                        float xDist = Mathf.Abs(cursorHitsFieldInfos.point.x) - 5.8f;
                        float yDist = 0;

                        if (cursorHitsFieldInfos.point.y < -1)
                        {
                            yDist = Mathf.Abs(cursorHitsFieldInfos.point.y) - 1;
                        }
                        else if (cursorHitsFieldInfos.point.y > 3.5f)
                        {
                            yDist = cursorHitsFieldInfos.point.y - 3.5f;
                        }
     

                        if (xDist >= yDist) //closer to the side
                        {
                            if (cursorHitsFieldInfos.point.x < 0)
                            {
                                Instance.soundManager.PlaySound(SoundManagerDatas.SoundNames.TIRLEFT, 1, 1, 0, false);
                            }
                            else
                            {
                                Instance.soundManager.PlaySound(SoundManagerDatas.SoundNames.TIRRIGHT, 1, 1, 0, false);
                            }
                        }
                        else if (cursorHitsFieldInfos.point.y < 0)
                        {
                            Instance.soundManager.PlaySound(SoundManagerDatas.SoundNames.TIRBOTTOM, 1, 1, 0, false);
                        }
                        else
                        {
                            Instance.soundManager.PlaySound(SoundManagerDatas.SoundNames.TIRTOP, 1, 1, 0, false);
                        }
                    }
                }
            }
            else
            {
                // A tap that meets none of the three layers places no marker and counts no point.
                return;
            }
            // The marker index is pickedPoints before its increment, so targets needs at least
            // four entries.
            setTargetPos(cursorHitsFieldInfos.point, cursorHitsFieldInfos.transform, Vector3.zero);
            pickedPoints++;

            // Only the fourth point becomes the shot target; the first three just place markers.
            if (pickedPoints == 4)
            {
                pickedPosition = cursorHitsFieldInfos.point;
                pickedTransform = cursorHitsFieldInfos.transform;
                State = States.WaitBeforePickPrecision;
            }
        }
        
    }

    // touch manager interface
    public void PickAPoint(Vector3 pointPosition)
    {
        pointRecordedPosition = pointPosition;
        // With a listener, the answer returns later through evtCursorOverGuiAnswer; without one,
        // the tap counts as not over the interface.
        if (LANROREX_UIEvents.evtGameAskIfCursorOverGui != null)
            LANROREX_UIEvents.evtGameAskIfCursorOverGui();
        else
            OnCursorOverGUIAnswer(false);
    }

    public void setTargetPos(Vector3 pos, Transform _trsfTarget, Vector3 vOffSet)
    {
        SpriteRenderer sprt = targets[pickedPoints];
        sprt.transform.position = pos + vOffSet;
        sprt.enabled = true;
    }


    public void PickPrecision()
    {
        // Stopping first freezes precision, since Jauge updates it only while started.
        jauge.StopJauge();
        pickedPrecision = jauge.precision;
        LightTheScene();
        
        State = States.WaitBeforeShoot;
    }




    public void LightTheScene()
    {
        if (LANROREX_UIEvents.evtMenuTutorialNextStepAnswer != null)
            LANROREX_UIEvents.evtMenuTutorialNextStepAnswer(iGameStep);
        iGameStep += 1;
        if (LANROREX_UIEvents.evtMenuShowJaugeValue != null)
            LANROREX_UIEvents.evtMenuShowJaugeValue(pickedPrecision);
        // Widens the far clip plane from the 1.1 DarkTheScene set, revealing the scene for the
        // shot.
        camCurCamera.farClipPlane = 100;
        gardien.Jump();
        foreach (SpriteRenderer sprtTarg in targets)
        {
            sprtTarg.enabled = false;
        }
        joueur.gameObject.GetComponent<SpriteRenderer>().enabled = true;
    }

    private void DarkTheScene()
    {
        if (LANROREX_UIEvents.evtMenuHideJauge != null)
            LANROREX_UIEvents.evtMenuHideJauge();

        camCurCamera.farClipPlane = 1.1f;
    }

    public void Shoot()
    {
        joueur.Play();
    }

    void Start()
    {
        iScore = 0;
        iBonusSpeed = 0;
    }

    public void StartGame()
    {
        // WaitForSeconds(0) still yields, so the reset runs on a later frame.
        StartCoroutine(DelayStartGame(0f));
        Debug.Log("startgame");
    }

    IEnumerator DelayStartGame(float _fDelay)
    {
        yield return new WaitForSeconds(_fDelay);

        if (iCurDifficulty == 0)
        {
            fTimeWhenGameStarted = Time.time;
        }

        
        iGameStep = 0;
        if (LANROREX_UIEvents.evtMenuTutorialNextStepAnswer != null)
            LANROREX_UIEvents.evtMenuTutorialNextStepAnswer(iGameStep);
        iGameStep += 1;

        soundManager.PlaySound(SoundManagerDatas.SoundNames.FOULECALME, 1, 1, 0,true);
        ballMove.Reinit();
        joueur.Reset();
        // Difficulty is the number of rounds already started in this run; outside tutorial it
        // grows by one per round until a miss resets it.
        jauge.SetDifficulty(iCurDifficulty);
        goGameElements.SetActive(true);
        // Cancels this behaviour's pending waits, such as a WaitAndShoot from an interrupted
        // round; the rest of this coroutine still runs because it does not yield again.
        StopAllCoroutines();
        DarkTheScene();
        // Entering PickPoints places the keeper at random and clears the point count.
        State = States.PickPoints;
        foreach (SpriteRenderer sprt in targets)
            sprt.enabled = false;

        if (!bTutorialMode)
            iCurDifficulty += 1;
    }

    private void OnBallWin(bool _bWin)
    {
        if (_bWin)
        {
            iScore += LANROREX_DataStatic.iGoalPointValue;
            soundManager.PlaySound(SoundManagerDatas.SoundNames.FOULECONTENTE,1,1,0,false);
        }
        else
        {
            soundManager.PlaySound(SoundManagerDatas.SoundNames.FOULEDECUE,1,1,0,false);
        }
        if (!_bWin)
        {
            EndGameInfos endGameInfosTemp = LANROREX_DataStatic.GetCurPlayerEndGameInfos();
            // Final score is goals squared times iGoalPointValue: with a value of 100, three goals
            // give 300, then 3, then 900.
            endGameInfosTemp.iNbSucceedShot = Mathf.FloorToInt(iScore/LANROREX_DataStatic.iGoalPointValue);
            iScore = Mathf.FloorToInt(iScore / LANROREX_DataStatic.iGoalPointValue) * Mathf.FloorToInt(iScore / LANROREX_DataStatic.iGoalPointValue) * LANROREX_DataStatic.iGoalPointValue;
            // Bonus is goals per second since the run's first round, times
            // fBonusSpeedGoalPointValue, floored: 3 goals in 30 s with factor 50 give 5.
            iBonusSpeed = Mathf.FloorToInt((endGameInfosTemp.iNbSucceedShot / (Time.time - fTimeWhenGameStarted)) * LANROREX_DataStatic.fBonusSpeedGoalPointValue);

            Debug.Log(iBonusSpeed);
            Debug.Log("nbtirs::" + endGameInfosTemp.iNbSucceedShot);
            Debug.Log("Time::" + (Time.time - fTimeWhenGameStarted));



            endGameInfosTemp.iNbPoint = iScore;
            endGameInfosTemp.iShotBonusSpeed = iBonusSpeed;
            iScore = 0;

            // Tutorial replays after 1.5 s; otherwise difficulty restarts at 0 and the quiz shows
            // after 2 s.
            if (bTutorialMode)
            {
                StartCoroutine(DelayRePlay(1.5f));
            }
            else
            {
                iCurDifficulty = 0;
                StartCoroutine(DelayShowQCM(2f));
            }
        }
        else
        {
            // A goal keeps the running score and starts the next round after 1.5 s.
            StartCoroutine(DelayRePlay(1.5f));
        }
    }

    IEnumerator DelayRePlay(float _fDelay)
    {
        yield return new WaitForSeconds(_fDelay);
        StartGame();
    }

    IEnumerator DelayShowQCM(float _fDelay)
    {
        yield return new WaitForSeconds(_fDelay);
        // Stops the crowd loop started in DelayStartGame before the quiz, then hides the game
        // objects a second later.
        soundManager.StopSound(SoundManagerDatas.SoundNames.FOULECALME);
        if (LANROREX_UIEvents.evtMenuShowQCMAnswer != null)
            LANROREX_UIEvents.evtMenuShowQCMAnswer();
        StartCoroutine(DelayDisableGameElements(1f));
    }

    IEnumerator DelayDisableGameElements(float _fDelay)
    {
        yield return new WaitForSeconds(_fDelay);
        goGameElements.SetActive(false);
    }
    private void OnStopGame(float _fDelay)
    {
        // Cancels pending waits, clears markers and both scores, stops the gauge and the crowd
        // loop, puts the ball back and hides the game objects after the given delay.
        foreach (SpriteRenderer sprt in targets)
            sprt.enabled = false;
        iScore = 0;
        iBonusSpeed = 0;
        
        soundManager.StopSound(SoundManagerDatas.SoundNames.FOULECALME);
        StopAllCoroutines();
        jauge.StopJauge();
        ballMove.Reinit();
        StartCoroutine(DelayDisableGameElements(_fDelay));
    }

    private void ActivateTutorial(bool _b)
    {
        bTutorialMode = _b;
    }
    void OnEnable()
    {
        // Each subscription is undone in OnDisable; ballMove must be assigned before this object
        // is enabled.
        LANROREX_UIEvents.evtCursorOverGuiAnswer += OnCursorOverGUIAnswer;
        LANROREX_UIEvents.evtMenuAskForActivateTutorialMode += ActivateTutorial;
        LANROREX_UIEvents.evtMenuAskForStopGame += OnStopGame;
        // Every enable starts a run at difficulty 0.
        iCurDifficulty = 0;
        ballMove.evtBallWin += OnBallWin;
        
    }
    void OnDisable()
    {
        ballMove.evtBallWin -= OnBallWin;
        LANROREX_UIEvents.evtCursorOverGuiAnswer -= OnCursorOverGUIAnswer;
        LANROREX_UIEvents.evtMenuAskForActivateTutorialMode -= ActivateTutorial;
        LANROREX_UIEvents.evtMenuAskForStopGame -= OnStopGame;
        soundManager.StopSound(SoundManagerDatas.SoundNames.FOULECALME);
    }

}
