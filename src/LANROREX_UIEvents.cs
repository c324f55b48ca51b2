/*
 * Holds the menu, tutorial, gauge and cursor events as static fields, so any script can raise or
 * subscribe through the class itself without finding an instance. Many come in pairs by name, an
 * AskFor field for the request and a matching Answer field for the reply, and each field's type
 * fixes what it carries: nothing, a web result, an int, a bool or a float.
 */
using UnityEngine;
using DataStaticCollection;

/// <summary>
/// contains all the GUI events that we can dispatch
/// </summary>
public class LANROREX_UIEvents : MonoBehaviour
{

    #region Events

    /// <summary>
    /// One declaration holds three events that carry no value.
    /// </summary>
    public static EventSimple evtMenuAskToBeShown,
                              evtMenuMainCanBeShown,
                              evtMenuAskForConnect;
    /// <summary>
    /// Reply to evtMenuAskForConnect.
    /// </summary>
    public static EventWeb evtMenuConnectAnswer;

    public static EventSimple evtMenuAskForSendScore;
    public static EventWeb evtMenuSendScoreAnswer;

    public static EventSimple evtMenuAskForShowScores;
    public static EventWeb evtMenuShowScoresAnswer;

    public static EventSimple evtMenuAskForShowEndScore;
    public static EventWeb evtMenuShowEndScoreAnswer;

    public static EventSimple evtMenuAskForShowInGame;
    public static EventSimple evtMenuShowInGameAnswer;

    public static EventSimple evtMenuAskForShowQCM;
    public static EventSimple evtMenuShowQCMAnswer;

    public static EventSimple evtMenuAskForShowTutorial;
    public static EventSimple evtMenuShowTutorialAnswer;

    /// <summary>
    /// Request and reply both carry an int.
    /// </summary>
    public static EventInt evtMenuAskForTutorialNextStep;
    public static EventInt evtMenuTutorialNextStepAnswer;

    /// <summary>
    /// Has no matching Answer event.
    /// </summary>
    public static EventBool evtMenuAskForActivateTutorialMode;

    public static EventFloat evtMenuShowJaugeValue;
    public static EventSimple evtMenuHideJauge;

    /// <summary>
    /// Carries a float and has no matching Answer event.
    /// </summary>
    public static EventFloat evtMenuAskForStopGame;

    /// <summary>
    /// Sent from game code; the reply comes back as a bool on evtCursorOverGuiAnswer.
    /// </summary>
    public static EventSimple evtGameAskIfCursorOverGui;
    public static EventBool evtCursorOverGuiAnswer;
    #endregion
}
