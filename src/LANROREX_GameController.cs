/*
 * Lives in the main scene and turns the menu's requests, raised as static events on
 * LANROREX_UIEvents, into answers or calls. Some requests are answered at once by raising the
 * matching answer event. The connect, score and ranking requests go to WebServices.Instance with
 * the player's mail. The in-game and tutorial requests also start the game through
 * GameManager.Instance. Start first initialises the static data, then loads saved data from player
 * prefs.
 */
using UnityEngine;

/// <summary>
/// lives in the main scene and answers the menu's requests
/// </summary>
public class LANROREX_GameController : MonoBehaviour
{
    void Start()
    {
        LANROREX_DataStatic.Init();
        SaveDataManager.LoadFromPlayerPrefs();
    }

    void OnEnable()
    {
        LANROREX_UIEvents.evtMenuAskToBeShown += OnMenuAskToBeShown;
        LANROREX_UIEvents.evtMenuAskForConnect += OnMenuAskForConnect;
        LANROREX_UIEvents.evtMenuAskForSendScore += OnMenuAskForSendScore;
        LANROREX_UIEvents.evtMenuAskForShowScores += OnMenuAskForShowScores;
        LANROREX_UIEvents.evtMenuAskForShowEndScore += OnMenuAskForShowEndScore;
        LANROREX_UIEvents.evtMenuAskForShowInGame += OnMenuAskForShowInGame;
        LANROREX_UIEvents.evtMenuAskForShowTutorial += OnMenuAskForShowTutorial;
    }

    /// <summary>
    /// Removes exactly the handlers OnEnable added, so the static events keep no reference to a
    /// disabled or destroyed controller.
    /// </summary>
    void OnDisable()
    {
        LANROREX_UIEvents.evtMenuAskToBeShown -= OnMenuAskToBeShown;
        LANROREX_UIEvents.evtMenuAskForConnect -= OnMenuAskForConnect;
        LANROREX_UIEvents.evtMenuAskForSendScore -= OnMenuAskForSendScore;
        LANROREX_UIEvents.evtMenuAskForShowScores -= OnMenuAskForShowScores;
        LANROREX_UIEvents.evtMenuAskForShowEndScore -= OnMenuAskForShowEndScore;
        LANROREX_UIEvents.evtMenuAskForShowInGame -= OnMenuAskForShowInGame;
        LANROREX_UIEvents.evtMenuAskForShowTutorial -= OnMenuAskForShowTutorial;
    }

    void OnMenuAskToBeShown()
    {
        // Raised only when something listens, since invoking a null event would throw.
        if (LANROREX_UIEvents.evtMenuMainCanBeShown != null)
            LANROREX_UIEvents.evtMenuMainCanBeShown();
    }

    // the answer comes back from WebServices
    void OnMenuAskForConnect()
    {
        WebServices.Instance.Connect(LANROREX_DataStatic.GetPlayerInfos().sMail);
    }

    void OnMenuAskForSendScore()
    {
        // Sends the end-game total points together with the player's mail.
        WebServices.Instance.SendScore(LANROREX_DataStatic.GetCurPlayerEndGameInfos().iTotalPoint, LANROREX_DataStatic.GetPlayerInfos().sMail);
    }

    void OnMenuAskForShowScores()
    {
        WebServices.Instance.GetGeneralRanking(LANROREX_DataStatic.GetPlayerInfos().sMail);
    }

    void OnMenuAskForShowEndScore()
    {
        if (LANROREX_UIEvents.evtMenuShowEndScoreAnswer != null)
            LANROREX_UIEvents.evtMenuShowEndScoreAnswer(true, null);
    }

    void OnMenuAskForShowInGame()
    {
        // The answer event goes out before StartGame, so its listeners run before the game begins.
        if (LANROREX_UIEvents.evtMenuShowInGameAnswer != null)
            LANROREX_UIEvents.evtMenuShowInGameAnswer();
        GameManager.Instance.StartGame();
    }

    void OnMenuAskForShowTutorial()
    {
        if (LANROREX_UIEvents.evtMenuShowTutorialAnswer != null)
            LANROREX_UIEvents.evtMenuShowTutorialAnswer();
        GameManager.Instance.StartGame();
    }
}
