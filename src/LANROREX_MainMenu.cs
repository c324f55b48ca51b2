/*
 * Builds the main menu's screens from prefab references, wires their button events to handlers,
 * and moves the player between home, rules, ranking, connection, tutorial, in-game, quiz and
 * end-score screens. Requests that need the game or a server go out through LANROREX_UIEvents, and
 * their results come back as answer events. Those answer events are subscribed in OnEnable and
 * removed in OnDisable; Unity runs OnEnable before Start, so they are wired before InitMenu builds
 * the screens. scrptCurGUI records the screen in front and decides where popups and the tutorial
 * return. The waiter screen covers pending connect, score and end-score requests until their
 * answer arrives.
 */
using UnityEngine;
using System.Collections;

public class LANROREX_MainMenu : LANROREX_BaseMenu { // Inherits 'LANROREX_BaseMenu', which inherits MonoBehavior

    #region Prefabs
    // GUI
    public GUI_Home scrptGUIHomePrefab;
    /// <summary>
    /// Each prefab field is assigned in the inspector; its private partner holds the instance
    /// returned by CreateGUI, which is passed the current instance (null until InitMenu runs).
    /// </summary>
    private GUI_Home scrptGUIHome = null;
    public GUI_Ranking scrptGUIRankingPrefab;
    private GUI_Ranking scrptGUIRanking = null;
    public GUI_Rules scrptGUIRulesPrefab;
    private GUI_Rules scrptGUIRules = null;
    public GUI_PreHome scrptGUIPreHomePrefab;
    private GUI_PreHome scrptGUIPreHome = null;
    public GUI_Bg scrptGUIBgPrefab;
    private GUI_Bg scrptGUIBg = null;
    public GUI_Loading scrptGUILoadingPrefab;
    private GUI_Loading scrptGUILoading = null;
    public GUI_Connect scrptGUIConnectPrefab;
    private GUI_Connect scrptGUIConnect = null;
    public GUI_Popup scrptGUIPopupPrefab;
    private GUI_Popup scrptGUIPopup = null;
    public GUI_Waiter scrptGUIWaitPrefab;
    private GUI_Waiter scrptGUIWait = null;
    public GUI_QCM scrptGUIQCMPrefab;
    private GUI_QCM scrptGUIQCM = null;
    public GUI_EndScore scrptGUIEndScorePrefab;
    private GUI_EndScore scrptGUIEndScore = null;
    public GUI_PreTutorial scrptGUIPreTutorialPrefab;
    private GUI_PreTutorial scrptGUIPreTutorial = null;
    public GUI_InGame scrptGUIInGamePrefab;
    private GUI_InGame scrptGUIInGame = null;
    public GUI_Tutorial scrptGUITutorialPrefab;
    private GUI_Tutorial scrptGUITutorial = null;
    #endregion

    #region Private var
    /// <summary>
    /// Screen currently in front, set by the navigation handlers and read by OnBtnBackPopup,
    /// OnConnectAnswer, OnShowTutorial and OnShowInGame. It stays null until OnShowMenu, so the
    /// tutorial and in-game transitions need the menu shown first.
    /// </summary>
    private GUI_Base scrptCurGUI;
    /// <summary>
    /// Screen that was in front when the tutorial opened, restored by OnBtnBackTutorial.
    /// </summary>
    private GUI_Base scrptPrevGUI;
    #endregion

    #region Unity engine functions
    // Use this for initialization
    void Start() 
    {
        InitMenu();
    }
    #endregion

    private void InitMenu()
    {
        CreateUICamera();

        // GUI background
        GameObject goGUIBg = GameObject.FindGameObjectWithTag("GUI_Background");
        // Reuses a background already in the scene under this tag instead of instantiating
        // another; the loading screen below follows the same rule.
        if (goGUIBg == null)
        {
            scrptGUIBg = (scrptGUIBgPrefab.CreateGUI(scrptGUIBg) as GUI_Bg);
            scrptGUIBg.InitGUI(camCameraGui, false, 1, this.scrptRoot, this);
        }
        else
        {
            scrptGUIBg = goGUIBg.GetComponent<GUI_Bg>();
        }

        // GUI Loading background
        GameObject goGUILoading = GameObject.FindGameObjectWithTag("GUI_Loading");
        if (goGUILoading == null)
        {
            scrptGUILoading = (scrptGUILoadingPrefab.CreateGUI(scrptGUILoading) as GUI_Loading);
            scrptGUILoading.InitGUI(camCameraGui, false, 1, this.scrptRoot, this);
        }
        else
        {
            scrptGUILoading = goGUILoading.GetComponent<GUI_Loading>();
        }

        // GUI background
        scrptGUIBg = (scrptGUIBgPrefab.CreateGUI(scrptGUIBg) as GUI_Bg);
        scrptGUIBg.InitGUI(camCameraGui, false, 1, this.scrptRoot, this);


        // GUI Waiter
        scrptGUIWait = (scrptGUIWaitPrefab.CreateGUI(scrptGUIWait) as GUI_Waiter);
        scrptGUIWait.InitGUI(camCameraGui, true, 1, this.scrptRoot, this);

        scrptGUIHome = (scrptGUIHomePrefab.CreateGUI(scrptGUIHome) as GUI_Home);
        scrptGUIHome.InitGUI(camCameraGui, true, 1, this.scrptRoot, this);
        scrptGUIHome.evtBtnAKKAClicked += OnBtnAkkaHome;
        scrptGUIHome.evtBtnConnectClicked += OnBtnConnectHome;
        scrptGUIHome.evtBtnPlayClicked += OnBtnPlayHome;
        scrptGUIHome.evtBtnRankingClicked += OnBtnRankingHome;
        scrptGUIHome.evtBtnRulesClicked += OnBtnRulesHome;
        scrptGUIHome.evtBtnTrainingClicked += OnBtnTrainingHome;

        // GUI Rules
        scrptGUIRules = (scrptGUIRulesPrefab.CreateGUI(scrptGUIRules) as GUI_Rules);
        scrptGUIRules.InitGUI(camCameraGui, true, 1, this.scrptRoot, this);
        scrptGUIRules.evtBtnHomeClicked += OnBtnHomeRules;

        // GUI Pre Home
        scrptGUIPreHome = (scrptGUIPreHomePrefab.CreateGUI(scrptGUIPreHome) as GUI_PreHome);
        scrptGUIPreHome.InitGUI(camCameraGui, true, 1, this.scrptRoot, this);
        scrptGUIPreHome.evtBtnCloseClicked += OnBtnClosePreHomeMenu;
        scrptGUIPreHome.evtBtnPassClicked += OnBtnPassPreHomeMenu;
        
        // GUI Ranking
        scrptGUIRanking = (scrptGUIRankingPrefab.CreateGUI(scrptGUIRanking) as GUI_Ranking);
        scrptGUIRanking.InitGUI(camCameraGui, true, 1, this.scrptRoot, this);
        // Ranking receives the shared waiter; OnShowScoreAnswer hides the waiter itself only on
        // failure.
        scrptGUIRanking.SetGUIWaiter(scrptGUIWait);
        scrptGUIRanking.evtBtnHomeClicked += OnBtnHomeRanking;
        scrptGUIRanking.evtShowScores += OnRankingAskForShowScores;

        //GUI Connection
        scrptGUIConnect = (scrptGUIConnectPrefab.CreateGUI(scrptGUIConnect) as GUI_Connect);
        scrptGUIConnect.InitGUI(camCameraGui, true, 1, this.scrptRoot, this);
        scrptGUIConnect.evtBtnBackClicked += OnBtnBackConnect;
        scrptGUIConnect.evtBtnConnectClicked += OnBtnConnectConnect;
        scrptGUIConnect.evtBtnSendScoreClicked += OnBtnSendScoreConnect;

        // GUI Popup
        scrptGUIPopup = (scrptGUIPopupPrefab.CreateGUI(scrptGUIPopup) as GUI_Popup);
        scrptGUIPopup.InitGUI(camCameraGui, true, 1, this.scrptRoot, this);
        scrptGUIPopup.evtBtnBackClicked += OnBtnBackPopup;

        // GUI QCM
        scrptGUIQCM = (scrptGUIQCMPrefab.CreateGUI(scrptGUIQCM) as GUI_QCM);
        scrptGUIQCM.InitGUI(camCameraGui, true, 1, this.scrptRoot, this);
        scrptGUIQCM.evtQCMOver += OnQCMOver;

        // GUI EndScore
        scrptGUIEndScore = (scrptGUIEndScorePrefab.CreateGUI(scrptGUIEndScore) as GUI_EndScore);
        scrptGUIEndScore.InitGUI(camCameraGui, true, 1, this.scrptRoot, this);
        scrptGUIEndScore.evtBtnSend += OnBtnSendScoreEndScore;
        scrptGUIEndScore.evtBtnHome += OnBtnHomeEndScore;
        scrptGUIEndScore.evtBtnFb += OnBtnFbScore;

        // GUI PreTutorial
        scrptGUIPreTutorial = (scrptGUIPreTutorialPrefab.CreateGUI(scrptGUIPreTutorial) as GUI_PreTutorial);
        scrptGUIPreTutorial.InitGUI(camCameraGui, true, 1, this.scrptRoot, this);
        scrptGUIPreTutorial.evtBtnPlay += OnBtnPlayPreTutorial;
        scrptGUIPreTutorial.evtOnBtnTutorial += OnBtnTutorialPreTutorial;
        scrptGUIPreTutorial.evtBtnHomeClicked += OnBtnHomePreTutorial;

        // GUI Tutorial
        scrptGUITutorial = (scrptGUITutorialPrefab.CreateGUI(scrptGUITutorial) as GUI_Tutorial);
        scrptGUITutorial.InitGUI(camCameraGui, true, 1, this.scrptRoot, this);
        scrptGUITutorial.evtBtnBackClicked += OnBtnBackTutorial;

        // GUI InGame
        scrptGUIInGame = (scrptGUIInGamePrefab.CreateGUI(scrptGUIInGame) as GUI_InGame);
        scrptGUIInGame.InitGUI(camCameraGui, true, 1, this.scrptRoot, this);

        // Only the background is shown here; the first screen, pre-home, appears later in
        // OnShowMenu.
        scrptGUIBg.ShowGUI(null);

        //Wait to have menu asset loaded
        StartCoroutine(DelaySendEventMenuReady(.7f));

    }

    /// <summary>
    /// Waits _fDelay seconds (0.7 from InitMenu), then raises evtMenuAskToBeShown; the reply,
    /// evtMenuMainCanBeShown, runs OnShowMenu.
    /// </summary>
    private IEnumerator DelaySendEventMenuReady(float _fDelay)
    {
        yield return new WaitForSeconds(_fDelay);
        LANROREX_UIEvents.evtMenuAskToBeShown();
    }

    #region Inherited functions
    /// <summary>
    /// Calls the base handler first, then subscribes to the answer events. Each subscription has a
    /// matching removal in OnDisable, so a disabled menu receives no answers and handlers are not
    /// added twice on re-enable.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        LANROREX_UIEvents.evtMenuMainCanBeShown += OnShowMenu;
        LANROREX_UIEvents.evtMenuConnectAnswer += OnConnectAnswer;
        LANROREX_UIEvents.evtMenuSendScoreAnswer += OnSendScoreAnswer;
        LANROREX_UIEvents.evtMenuShowScoresAnswer += OnShowScoreAnswer;
        LANROREX_UIEvents.evtMenuShowEndScoreAnswer += OnMenuCanShowEndScore;
        LANROREX_UIEvents.evtMenuShowInGameAnswer += OnShowInGame;
        LANROREX_UIEvents.evtMenuShowQCMAnswer += OnShowQCM;
        LANROREX_UIEvents.evtMenuShowTutorialAnswer += OnShowTutorial;
        LANROREX_UIEvents.evtMenuTutorialNextStepAnswer += OnTutorialNextStep;

        // Lets the game ask whether the pointer is over the UI.
        LANROREX_UIEvents.evtGameAskIfCursorOverGui += OnTestCursorOverGui;
    }

    void OnDisable()
    {
        LANROREX_UIEvents.evtMenuMainCanBeShown -= OnShowMenu;
        LANROREX_UIEvents.evtMenuConnectAnswer -= OnConnectAnswer;
        LANROREX_UIEvents.evtMenuSendScoreAnswer -= OnSendScoreAnswer;
        LANROREX_UIEvents.evtMenuShowScoresAnswer -= OnShowScoreAnswer;
        LANROREX_UIEvents.evtMenuShowEndScoreAnswer -= OnMenuCanShowEndScore;
        LANROREX_UIEvents.evtMenuShowInGameAnswer -= OnShowInGame;
        LANROREX_UIEvents.evtMenuShowQCMAnswer -= OnShowQCM;
        LANROREX_UIEvents.evtMenuShowTutorialAnswer -= OnShowTutorial;
        LANROREX_UIEvents.evtMenuTutorialNextStepAnswer -= OnTutorialNextStep;

        LANROREX_UIEvents.evtGameAskIfCursorOverGui -= OnTestCursorOverGui;
    }

    #endregion

    void OnTestCursorOverGui()
    {
        // Skipped when nothing listens, because invoking a null event would throw; the answer is
        // true while UICamera reports a hovered object.
        if (LANROREX_UIEvents.evtCursorOverGuiAnswer != null)
        {
            LANROREX_UIEvents.evtCursorOverGuiAnswer(UICamera.hoveredObject != null);
        }
    }

    #region Menu General

    void OnShowMenu()
    {
        // Starts the menu music; OnShowTutorial and OnShowInGame stop it, and the end-score return
        // handlers play it again.
        audio.Play();
        scrptGUIPreHome.ShowGUITween(scrptGUIHome, 1);
        scrptCurGUI = scrptGUIPreHome;

        // The loading screen is hidden only if it is still active in the hierarchy.
        if (scrptGUILoading.gameObject.activeInHierarchy)
        {
            scrptGUILoading.HideGUITweenToLeft();
        }
    }

    #endregion
    #region Menu Home

    /// <summary>
    /// Forward moves slide the current screen out to the left and show the next one with 1; moves
    /// back use the right side and -1, as OnBtnAkkaHome does.
    /// </summary>
    void OnBtnPlayHome(object _sender)
    {
        scrptGUIHome.HideGUITweenToLeft();
        scrptGUIPreTutorial.ShowGUITween(null, 1);
        scrptCurGUI = scrptGUIPreTutorial;
    }

    void OnBtnRulesHome(object _sender)
    {
        scrptGUIHome.HideGUITweenToLeft();
        scrptCurGUI = scrptGUIRules;
        scrptGUIRules.ShowGUITween(scrptGUIHome, 1);
    }

    void OnBtnTrainingHome(object _sender)
    {
        // Only sends the request; the tutorial opens when evtMenuShowTutorialAnswer calls
        // OnShowTutorial, which hides whatever scrptCurGUI holds.
        LANROREX_UIEvents.evtMenuAskForShowTutorial();
    }

    void OnBtnAkkaHome(object _sender)
    {
        scrptGUIHome.HideGUITweenToRight();
        scrptCurGUI = scrptGUIPreHome;
        scrptGUIPreHome.ShowGUITween(scrptGUIHome, -1);
    }

    void OnBtnRankingHome(object _sender)
    {
        scrptGUIHome.HideGUITweenToLeft();
        scrptCurGUI = scrptGUIRanking;
        scrptGUIRanking.ShowGUITween(scrptGUIHome, 1);
    }

    void OnBtnConnectHome(object _sender)
    {
        // Set before branching so that OnConnectAnswer can refresh home after a successful login.
        // Acts as a toggle: without a stored mail the connect screen opens in connect mode, and
        // with one the mail is reset and home is refreshed.
        scrptCurGUI = scrptGUIHome;
        if (LANROREX_DataStatic.GetPlayerInfos().sMail == string.Empty)
        {
            scrptGUIConnect.SetMode(DataStaticCollection.GuiConnectType.ModeConnect);
            scrptGUIConnect.ShowGUITween(scrptGUIHome, 1);
        }
        else
        {
            LANROREX_DataStatic.ResetPlayerMail();
            scrptGUIHome.Refresh();
        }
    }

    #endregion
    #region Menu Connect

    void OnBtnBackConnect(object _sender)
    {
        scrptGUIConnect.HideGUITweenToRight();
    }

    void OnBtnConnectConnect(object _sender)
    {
        // The waiter covers the connect screen until OnConnectAnswer hides it.
        scrptGUIWait.ShowGUI(scrptGUIConnect);
        LANROREX_UIEvents.evtMenuAskForConnect();
    }

    void OnBtnSendScoreConnect(object _sender)
    {
        scrptGUIWait.ShowGUI(scrptGUIConnect);
        // Same request as sending from the end-score screen with a known mail; OnSendScoreAnswer
        // handles the reply.
        LANROREX_UIEvents.evtMenuAskForSendScore();
    }

    /// <summary>
    /// On success the mail is saved and the connect screen slides away. On failure the popup opens
    /// over the connect screen; scrptCurGUI is home then, neither ranking nor quiz, so the popup's
    /// back button only closes the popup.
    /// </summary>
    void OnConnectAnswer(bool _bStatus, PopupMessage _popupMessage)
    {
        scrptGUIWait.HideGUI();
        if (_bStatus)
        {
            LANROREX_DataStatic.SavePlayerMail();
            scrptGUIConnect.HideGUITweenToRight();
            if (scrptCurGUI == scrptGUIHome)
                scrptGUIHome.Refresh();
        }
        else
        {
            scrptGUIPopup.SetPopupMessage(_popupMessage);
            scrptGUIPopup.ShowGUITween(scrptGUIConnect, 1);
        }
    }

    /// <summary>
    /// Success returns to home from either path. The connect screen is hidden only if active,
    /// because with a known mail OnBtnSendScoreEndScore sends without ever opening it.
    /// </summary>
    void OnSendScoreAnswer(bool _bStatus, PopupMessage _popupMessage)
    {
        scrptGUIWait.HideGUI();
        if (_bStatus)
        {
            LANROREX_DataStatic.SavePlayerMail();
            if (scrptGUIConnect.gameObject.activeInHierarchy)
            {
                scrptGUIConnect.HideGUITweenToLeft();
            }
            scrptGUIEndScore.HideGUITweenToLeft();
            audio.Play();
            scrptGUIHome.ShowGUITween(null, 1);
        }
        else
        {
            scrptGUIPopup.SetPopupMessage(_popupMessage);
            scrptGUIPopup.ShowGUITween(scrptGUIConnect, 1);
        }

    }

    #endregion

    #region Menu Pre-Home

    void OnBtnClosePreHomeMenu(object _sender)
    {
        scrptGUIHome.ShowGUITween(null, 1);
        scrptGUIPreHome.HideGUITweenToLeft();
        scrptCurGUI = scrptGUIHome;
    }

    /// <summary>
    /// Same result as the close button: both leave pre-home for home.
    /// </summary>
    void OnBtnPassPreHomeMenu(object _sender)
    {
        scrptGUIHome.ShowGUITween(null, 1);
        scrptGUIPreHome.HideGUITweenToLeft();
        scrptCurGUI = scrptGUIHome;
    }

    #endregion
    #region Menu Rules

    void OnBtnHomeRules(object _sender)
    {
        scrptGUIRules.HideGUITweenToRight();
        scrptGUIHome.ShowGUITween(scrptGUIRules, -1);
        scrptCurGUI = scrptGUIHome;
    }

    #endregion
    #region Menu Ranking

    void OnBtnHomeRanking(object _sender)
    {
        scrptGUIRanking.HideGUITweenToRight();
        scrptGUIHome.ShowGUITween(scrptGUIRanking, -1);
        scrptCurGUI = scrptGUIHome;
    }

    /// <summary>
    /// Relays the ranking screen's request; the reply arrives in OnShowScoreAnswer.
    /// </summary>
    void OnRankingAskForShowScores()
    {
        LANROREX_UIEvents.evtMenuAskForShowScores();
    }

    void OnShowScoreAnswer(bool _bStatus, PopupMessage _popupMessage)
    {
        // On failure the ranking buttons are disabled and the popup opens over ranking. Because
        // scrptCurGUI is ranking, the popup's back button then leaves ranking for home.
        if (_bStatus)
        {
            scrptGUIRanking.ShowScores();
        }
        else
        {
            scrptGUIWait.HideGUI();
            scrptGUIRanking.DisableButtons();
            scrptGUIPopup.SetPopupMessage(_popupMessage);
            scrptGUIPopup.ShowGUITween(scrptGUIRanking, 1);
        }
    }

    #endregion

    #region Menu Popup

    /// <summary>
    /// The result depends on scrptCurGUI: from ranking it returns home, and from the quiz it
    /// re-enables the buttons disabled in OnQCMOver. In every case the popup slides away.
    /// </summary>
    void OnBtnBackPopup(object _sender)
    {
        if (scrptCurGUI == scrptGUIRanking)
        {
            scrptGUIRanking.HideGUITweenToRight();
            scrptGUIHome.ShowGUITween(null, -1);
            scrptCurGUI = scrptGUIHome;
        }
        else if (scrptCurGUI == scrptGUIQCM)
        {
            scrptGUIQCM.EnableButtons();
        }
        scrptGUIPopup.HideGUITweenToRight();
    }

    #endregion

    #region Menu QCM
    void OnShowQCM()
    {
        // Brings back the background that OnShowInGame hid, then swaps the in-game screen for the
        // quiz.
        scrptGUIBg.ShowGUITween(null, 1);
        scrptGUIInGame.HideGUITweenToLeft();
        scrptGUIQCM.ShowGUITween(null, 1);
        scrptCurGUI = scrptGUIQCM;
    }

    void OnQCMOver()
    {
        // Asks for the end score, then shows the waiter and disables the quiz buttons while the
        // answer is pending.
        scrptCurGUI = scrptGUIQCM;
        LANROREX_UIEvents.evtMenuAskForShowEndScore();
        scrptGUIWait.ShowGUI(null);
        scrptGUIQCM.DisableButtons();
    }

    #endregion

    #region Menu EndScore

    void OnMenuCanShowEndScore(bool _bStatus, PopupMessage _popupMessage)
    {
        // On failure the quiz stays on screen under the popup with its buttons disabled; since
        // scrptCurGUI is the quiz, closing the popup re-enables them.
        scrptGUIWait.HideGUITweenToLeft();
        if (_bStatus)
        {
            scrptGUIQCM.HideGUITweenToLeft();
            scrptGUIEndScore.ShowGUITween(null, 1);
            scrptCurGUI = scrptGUIEndScore;
        }
        else
        {
            scrptGUIQCM.DisableButtons();
            scrptGUIPopup.SetPopupMessage(_popupMessage);
            scrptGUIPopup.ShowGUITween(scrptGUIQCM, 1);
        }
    }

    void OnBtnSendScoreEndScore()
    {
        scrptCurGUI = scrptGUIEndScore;
        // Sends directly when a non-null, non-empty mail is stored. Otherwise the connect screen
        // opens in send-score mode, and its send button goes through OnBtnSendScoreConnect.
        if ((LANROREX_DataStatic.GetPlayerInfos() != null) && (LANROREX_DataStatic.GetPlayerInfos().sMail != null) && (LANROREX_DataStatic.GetPlayerInfos().sMail != string.Empty))
        {
            scrptGUIWait.ShowGUI(scrptGUIConnect);
            LANROREX_UIEvents.evtMenuAskForSendScore();
        }
        else
        {
            scrptGUIConnect.SetMode(DataStaticCollection.GuiConnectType.ModeSendScore);
            scrptGUIConnect.ShowGUITween(scrptGUIEndScore, 1);
        }
    }

    void OnBtnHomeEndScore()
    {
        audio.Play();
        scrptCurGUI = scrptGUIHome;
        scrptGUIEndScore.HideGUITweenToLeft();
        scrptGUIHome.ShowGUITween(null, 1);
    }

    void OnBtnFbScore()
    {
        audio.Play();
        Debug.Log("OnBtnFbScore::"+LANROREX_DataStatic.GetCurPlayerEndGameInfos().iTotalPoint);
        // Shares the total points taken from the current player's end-game infos.
        FbConnect.ShareScore(LANROREX_DataStatic.GetCurPlayerEndGameInfos().iTotalPoint);
    }
    #endregion

    #region Menu PreTutorial
    void OnBtnPlayPreTutorial()
    {
        LANROREX_UIEvents.evtMenuAskForShowInGame();
    }

    void OnBtnTutorialPreTutorial()
    {
        LANROREX_UIEvents.evtMenuAskForShowTutorial();
    }

    void OnBtnHomePreTutorial(object _sender)
    {
        scrptCurGUI = scrptGUIHome;
        scrptGUIPreTutorial.HideGUITweenToRight();
        scrptGUIHome.ShowGUITween(null, -1);
    }

    void OnShowTutorial()
    {
        audio.Stop();
        FadeToBlack(.5f, .5f, .3f);
        // Stores the screen being left in scrptPrevGUI before scrptCurGUI is replaced, so
        // OnBtnBackTutorial can bring it back. The music stops and the background hides while the
        // tutorial runs.
        this.scrptPrevGUI = this.scrptCurGUI;
        scrptCurGUI.HideGUITweenToLeft();
        scrptGUITutorial.ShowGUITween(null, 1);
        scrptGUIBg.HideGUITweenToLeft();
        scrptCurGUI = scrptGUITutorial;
    }

    #endregion
    #region Menu Tutorial

    void OnBtnBackTutorial(object _sender)
    {
        // Asks the game to stop with argument 1, then restores the background and the saved screen
        // in the reverse direction (-1).
        LANROREX_UIEvents.evtMenuAskForStopGame(1);
        scrptGUIBg.ShowGUITween(null, -1);
        scrptPrevGUI.ShowGUITween(null, -1);
        scrptGUITutorial.HideGUITweenToRight();
        scrptCurGUI = scrptPrevGUI;
    }

    void OnTutorialNextStep(int _iStep)
    {
        // Forwards the step number sent by the game to the tutorial screen.
        scrptGUITutorial.SetStep(_iStep);
    }

    #endregion

    #region Menu InGame

    void OnShowInGame()
    {
        // Unlike the tutorial, no previous screen is saved here; the screen being left is passed
        // to ShowGUITween instead, and the quiz appears later through OnShowQCM.
        audio.Stop();
        FadeToBlack(.5f, .5f, .3f);
        scrptCurGUI.HideGUITweenToLeft();
        scrptGUIInGame.ShowGUITween(scrptCurGUI, 1);
        scrptCurGUI = scrptGUIInGame;
        scrptGUIBg.HideGUITweenToLeft();
    }

    #endregion
}
