// One test for each thing the game does, through the start's own scenes and commands.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// The name must stand alone on its line, so a screen listed with the " (moving)" suffix fails
    /// here; NotShown below accepts that suffix, so a screen still animating counts as present for
    /// it.
    /// </summary>
    static void Shown(string _sScreen, string _sName)
    {
        Assert.True(Regex.IsMatch(_sScreen, "(?m)^" + _sName + "$"), _sName + " is not shown:\n" + _sScreen);
    }

    static void NotShown(string _sScreen, string _sName)
    {
        Assert.DoesNotMatch("(?m)^" + _sName + "( \\(moving\\))?$", _sScreen);
    }

    /// <summary>
    /// Replies of the commands and the screen dump are joined into one string, so each assertion
    /// searches both.
    /// </summary>
    [Fact]
    public void StartUpRegistersTheDeviceThenPreHomeWithMusicThenHomeWithFiveGames()
    {
        using (GameSession game = new GameSession())
        {
            string s = game.Do("wait 2") + game.Screen();
            Assert.Contains("POST /device/register 200", game.output.ToString());
            Shown(s, "GUI_PreHome");
            Assert.Contains("sound MenuMusic", s);
            s = game.Do("click GUI_PreHome OnBtnCloseClicked", "wait 1") + game.Screen();
            Shown(s, "GUI_Home");
            NotShown(s, "GUI_PreHome");
            // A fresh PlayerPrefs file starts the day with five games left.
            Assert.Equal(Language.Get("NB_LEFT_GAME") + " : 5", GameSession.Label(s, "lblNbGameLeft"));
            Assert.Contains("[OnBtnPlay] enabled", s);
        }
    }

    [Fact]
    public void PreHomePassAndRulesOpenAndBack()
    {
        using (GameSession game = new GameSession())
        {
            // The three-second wait lets start-up finish before the pre-home's pass button is
            // clicked, as Home does for the close button.
            string s = game.Do("wait 3", "click GUI_PreHome OnBtnPassClicked", "wait 1") + game.Screen();
            Shown(s, "GUI_Home");
            s = game.Do("click GUI_Home OnBtnRules", "wait 1") + game.Screen();
            Shown(s, "GUI_Rules");
            NotShown(s, "GUI_Home");
            s = game.Do("click GUI_Rules OnBtnHomeClicked", "wait 1") + game.Screen();
            Shown(s, "GUI_Home");
            NotShown(s, "GUI_Rules");
        }
    }

    [Fact]
    public void ConnectKeepsAValidMailRefusesAnInvalidOneAndDisconnects()
    {
        using (GameSession game = new GameSession())
        {
            game.Home();
            // Opening the connect screen from Home sets its title to MODE_CONNECT; the send-score
            // path in a later test sets MODE_SEND_SCORE instead.
            Assert.Equal(Language.Get("MODE_CONNECT"), GameSession.Label(game.Do("click GUI_Home OnBtnConnect", "wait 1") + game.Screen(), "lblTitle"));
            game.Do("type GUI_Connect joueur@exemple.fr", "key return", "wait 1.5");
            string s = game.Screen();
            NotShown(s, "GUI_Connect");
            Assert.Contains("joueur@exemple.fr", GameSession.Label(s, "lblConnetedAs"));
            // Restart runs Player.Start again on the same prefs file, so the mail still shown
            // afterwards must have been stored in PlayerPrefs.
            game.Restart();
            Assert.Contains("joueur@exemple.fr", GameSession.Label(game.Home(), "lblConnetedAs"));

            // Clicking connect while connected disconnects: the connected-as label disappears and
            // the button reads CONNECT again.
            s = game.Do("click GUI_Home OnBtnConnect", "wait 0.5") + game.Screen();
            Assert.Null(GameSession.Label(s, "lblConnetedAs"));
            Assert.Equal(Language.Get("CONNECT"), GameSession.Label(s, "lblBtnConnet"));

            // An address without an @ is refused with a mail error popup, and the restart below
            // shows it was not stored.
            game.Connect("pas-une-adresse");
            s = game.Screen();
            Shown(s, "GUI_Popup");
            Assert.Equal("Erreur de mail", GameSession.Label(GameSession.Section(s, "GUI_Popup"), "lblTitle"));
            Assert.Equal("L'adresse mail n'est pas valide.", GameSession.Label(s, "lblContent"));
            game.Restart();
            Assert.Null(GameSession.Label(game.Home(), "lblConnetedAs"));

            // With the server stopped, even a valid mail gives the unavailable-connection popup.
            game.StopServer();
            game.Connect("joueur@exemple.fr");
            Assert.Equal("Connexion indisponible", GameSession.Label(GameSession.Section(game.Screen(), "GUI_Popup"), "lblTitle"));
        }
    }

    [Fact]
    public void RankingPagesBestFirstWithThePlayersLineAndTheCacheWhenTheServerIsDown()
    {
        using (GameSession game = new GameSession())
        {
            game.Home();
            // With no score on the server yet, the ranking opens empty without an error.
            TextWriter stderr = Console.Error;
            StringWriter errors = new StringWriter();
            Console.SetError(errors);
            string s = game.Do("click GUI_Home OnBtnRanking", "wait 1.5") + game.Screen();
            Console.SetError(stderr);
            Assert.DoesNotContain("Error:", errors.ToString());
            Assert.DoesNotContain("row: ", s);
            game.Do("click GUI_Ranking OnBtnHome", "wait 1");

            game.Connect("joueur1@exemple.fr");
            // Ten scores, 100 for joueur1 up to 1000 for joueur10, each followed by a short wait
            // so they reach the server in order.
            for (int i = 1; i <= 10; i++)
            {
                WebServices.Instance.SendScore(100 * i, "joueur" + i + "@exemple.fr");
                game.Do("wait 0.2");
            }
            s = game.Do("wait 1", "click GUI_Home OnBtnRanking", "wait 1.5") + game.Screen();
            string[] tRows = Regex.Matches(s, "row: (.*)").Select(m => m.Groups[1].Value).ToArray();
            // Page 1 opens with the player's own line (rank 10, highlighted) pinned on top, then
            // ranks 1 to 8; each display name is the mail's part before the @.
            Assert.Equal(new[] { "10 joueur1 100 (highlighted)", "1 joueur10 1000", "2 joueur9 900", "3 joueur8 800", "4 joueur7 700", "5 joueur6 600", "6 joueur5 500", "7 joueur4 400", "8 joueur3 300" }, tRows);
            Assert.Contains("[OnBtnNextPage] enabled", s);
            s = game.Do("click GUI_Ranking OnBtnNextPage") + game.Screen();
            // Page 2 holds ranks 9 and 10; joueur1 now sits in its place in the list, highlighted,
            // and is not pinned again.
            Assert.Equal(new[] { "9 joueur2 200", "10 joueur1 100 (highlighted)" }, Regex.Matches(s, "row: (.*)").Select(m => m.Groups[1].Value).ToArray());
            Assert.Contains("row: 1 joueur10 1000", game.Do("click GUI_Ranking OnBtnPrevPage") + game.Screen());

            // Ranked 8th, the player's own line is pinned on page 2.
            game.Do("click GUI_Ranking OnBtnHome", "wait 1", "click GUI_Home OnBtnConnect", "wait 0.5");
            // The connect click just above disconnected joueur1, so after the restart a different
            // player can connect.
            game.Restart();
            game.Home();
            game.Connect("joueur3@exemple.fr");
            s = game.Do("click GUI_Home OnBtnRanking", "wait 1.5", "click GUI_Ranking OnBtnNextPage") + game.Screen();
            // Once another player is connected, joueur1's row is no longer highlighted.
            Assert.Equal(new[] { "8 joueur3 300 (highlighted)", "9 joueur2 200", "10 joueur1 100" }, Regex.Matches(s, "row: (.*)").Select(m => m.Groups[1].Value).ToArray());

            // With the server gone, reopening the ranking must fall back to the cached rows and
            // show no popup.
            game.StopServer();
            s = game.Do("click GUI_Ranking OnBtnPrevPage", "click GUI_Ranking OnBtnHome", "wait 1", "click GUI_Home OnBtnRanking", "wait 1.5") + game.Screen();
            Assert.Contains("row: 1 joueur10 1000", s);
            NotShown(s, "GUI_Popup");
        }
    }

    [Fact]
    public void AMatchScoresWithAGaugeStoppedAtMidClipThenASaveLeadsToTheQuiz()
    {
        using (GameSession game = new GameSession())
        {
            game.Home();
            game.Do("click GUI_Home OnBtnPlay", "wait 1", "click GUI_PreTutorial OnBtnPlay", "wait 1.5");
            (int x, int y) keeper = game.Keeper();
            // The four taps cover each aim feedback: on the keeper, at the far left, at y 740, and
            // in the mouth away from the keeper, which is the one accepted and starts the gauge.
            Assert.Contains("sound TIRGARDIEN", game.Do("tap " + keeper.x + " " + keeper.y) + game.Screen());
            Assert.Contains("sound TIRLEFT", game.Do("tap 30 400") + game.Screen());
            Assert.Contains("sound TIRTOP", game.Do("tap 512 740") + game.Screen());
            Assert.Contains("sound TIROK", game.Do("tap " + game.AwayFromKeeper()) + game.Screen());
            // The trailing space keeps JAUGE_0 from matching a longer clip name; StopGaugeAtMid
            // returns the screen taken before the stopping tap.
            Assert.Contains("sound JAUGE_0 ", game.StopGaugeAtMid());
            string s = game.Do("wait 2") + game.Screen();
            Assert.Contains("sound FOULECONTENTE", s);
            // The negative lookahead requires the keeper to be playing any animation other than
            // Wait after the goal.
            Assert.Matches("object Gardien at .* playing (?!Wait)", s);

            game.Do("wait 2");
            keeper = game.Keeper();
            // Aiming the second round at the keeper's position gives a save, the disappointed
            // crowd and the ball stopped, and the quiz follows.
            Assert.Contains("sound JAUGE_1 ", game.PlayRound(keeper.x + " " + keeper.y));
            s = game.Do("wait 2.5") + game.Screen();
            Assert.Contains("sound FOULEDECUE", s);
            Assert.Contains("sound BALLSTOPBYGOAL", s);
            Shown(game.Do("wait 3") + game.Screen(), "GUI_QCM");
        }
    }

    [Fact]
    public void TheQuizShowsTheGoodAnswerAndHintEndsAfterTwoGoodAnswersAndTakesOneGameOff()
    {
        using (GameSession game = new GameSession())
        {
            game.Home();
            game.PlayToQuiz();
            // PlayToQuiz shoots into the wall, so the quiz starts with no shot points;
            // Answer(false) clicks the first of the four answers that is not the good one.
            string s = game.Answer(false) + game.Screen();
            Assert.Contains(Language.Get("ANSWER_FALSE"), GameSession.Label(s, "lblWinLoose"));
            System.Xml.Linq.XElement question = GameSession.Question(s);
            Assert.Contains((string)question.Attribute("hint"), GameSession.Label(s, "lblHint"));
            // After a wrong answer the good answer is shown on its own button, as QCM.xml names it
            // by answerId.
            Assert.Equal(GameSession.GoodAnswer(question), GameSession.Label(s, "lblBtnGood"));

            game.Do("click GUI_QCM GetQuestion", "wait 0.2");
            game.Answer(true);
            Assert.Equal(Language.Get("NEXT_QUESTION"), GameSession.Label(game.Do("click GUI_QCM GetQuestion", "wait 0.2") + game.Screen(), "lblNextQuestionBtn") ?? Language.Get("NEXT_QUESTION"));
            s = game.Answer(true) + game.Screen();
            // After the second good answer the next button reads ANSWER_END, so the quiz ends on
            // two good answers whatever the wrong ones.
            Assert.Equal(Language.Get("ANSWER_END"), GameSession.Label(s, "lblNextQuestionBtn"));
            s = game.Do("click GUI_QCM GetQuestion", "wait 1.5") + game.Screen();
            Shown(s, "GUI_EndScore");
            string sPts = " " + Language.Get("PTS");
            // Both shot lines are zero because the only shot missed.
            Assert.Equal("0" + sPts, GameSession.Label(s, "lblNbShot"));
            Assert.Equal("0" + sPts, GameSession.Label(s, "lblSpeedBonus"));
            Assert.Equal("267" + sPts, GameSession.Label(s, "lblGoodAnswers"));
            int iBonus = int.Parse(GameSession.Label(s, "lblGoodAnswerSpeedBonus").Replace(sPts, string.Empty));
            Assert.True(iBonus > 0);
            // The final score is the good-answer points plus the speed bonus, and the label must
            // begin with that sum inside the markup shown.
            Assert.StartsWith("[18c400]" + (267 + iBonus) + "[-]", GameSession.Label(s, "lblFinalScore"));

            s = game.Do("click GUI_EndScore OnBtnHome", "wait 1") + game.Screen();
            Shown(s, "GUI_Home");
            // One finished game takes the count from five to four.
            Assert.Equal(Language.Get("NB_LEFT_GAME") + " : 4", GameSession.Label(s, "lblNbGameLeft"));
        }
    }

    [Fact]
    public void EndScoreSendsConnectedOrThroughTheConnectScreenAndShares()
    {
        using (GameSession game = new GameSession())
        {
            game.Home();
            game.Connect("buteur@exemple.fr");
            game.PlayToQuiz();
            string s = game.FinishQuiz();
            // The total is read as the digits between a closing bracket and the next opening one
            // in the final score label.
            string sTotal = Regex.Match(GameSession.Label(s, "lblFinalScore"), @"\](\d+)\[").Groups[1].Value;
            Shown(s, "GUI_EndScore");
            game.Do("click GUI_EndScore OnBtnFb");
            // The Facebook share call is written to standard output, where game.output captures
            // it, with the total in its name field.
            Assert.Contains("FacebookAndroid.showDialog feed: ", game.output.ToString());
            Assert.Contains("name=" + string.Format(Language.Get("SHARE_SCORE_NAME"), sTotal), game.output.ToString());
            Shown(game.Do("click GUI_EndScore OnBtnSendScore", "wait 2") + game.Screen(), "GUI_Home");
            HttpClient client = new HttpClient();
            // The server's ranking JSON must hold the connected mail, the name taken before its @,
            // and exactly the total shown.
            Assert.Contains("\"email\":\"buteur@exemple.fr\",\"displayName\":\"buteur\",\"score\":" + sTotal, client.GetStringAsync(game.ServerUrl + "ranking/1/50").Result);

            // This click disconnects, so the second send below has no mail and must go through the
            // connect screen.
            game.Do("click GUI_Home OnBtnConnect", "wait 0.5");
            game.PlayToQuiz();
            game.FinishQuiz();
            s = game.Do("click GUI_EndScore OnBtnSendScore", "wait 1") + game.Screen();
            // Sending while disconnected opens the connect screen with the MODE_SEND_SCORE title;
            // typing a mail and Return sends the score and returns Home.
            Assert.Equal(Language.Get("MODE_SEND_SCORE"), GameSession.Label(s, "lblTitle"));
            s = game.Do("type GUI_Connect second@exemple.fr", "key return", "wait 2") + game.Screen();
            Shown(s, "GUI_Home");
            Assert.Contains("second@exemple.fr", client.GetStringAsync(game.ServerUrl + "ranking/1/50").Result);
        }
    }

    [Fact]
    public void TutorialStepsGaugeValueReplayAndBack()
    {
        using (GameSession game = new GameSession())
        {
            game.Home();
            string s = game.Do("click GUI_Home OnBtnTraining", "wait 1.5") + game.Screen();
            Shown(s, "GUI_Tutorial");
            // Each of the four taps below advances the tutorial text by one step, the fourth being
            // the shot aim at 30 740.
            Assert.Equal(Language.Get("TUTORIAL_STEP_0"), GameSession.Label(s, "lblText"));
            string[] tTaps = { "400 300", "620 300", "512 500", "30 740" };
            for (int i = 0; i < 4; i++)
                Assert.Equal(Language.Get("TUTORIAL_STEP_" + (i + 1)), GameSession.Label(game.Do("tap " + tTaps[i]) + game.Screen(), "lblText"));
            game.StopGaugeAtMid();
            s = game.Screen();
            Assert.Null(GameSession.Label(s, "lblText"));
            Assert.Contains("goJauge shown", s);
            // Stopping the gauge at mid-clip hides the text, shows the gauge and leaves its cursor
            // at an x from 170 to just under 180.
            Assert.Matches(@"trsfJaugeCursor at \(17\d\.\d", s);
            // Four seconds after the shot the tutorial replays from step 0.
            Assert.Equal(Language.Get("TUTORIAL_STEP_0"), GameSession.Label(game.Do("wait 4") + game.Screen(), "lblText"));

            // Back while the gauge runs, then while the ball flies: nothing of the round goes on.
            Action BackHome = () =>
            {
                // Leaving for Home mid-round must end everything of the round: after four seconds
                // no gauge, crowd, ball or keeper is listed, and a tap plays no aim sound.
                string sHome = game.Do("click GUI_Tutorial OnBtnHomeClicked", "wait 4") + game.Screen();
                Shown(sHome, "GUI_Home");
                NotShown(sHome, "GUI_Tutorial");
                Assert.DoesNotMatch("JAUGE|FOULECALME|BallMesh|Gardien", sHome);
                Assert.DoesNotContain("sound TIR", game.Do("tap 760 420") + game.Screen());
            };
            // Four taps and 1.1 seconds leave the gauge running when the first Back is clicked.
            Assert.Contains("sound JAUGE", game.Do("tap 400 300", "tap 620 300", "tap 512 500", "tap 760 420", "wait 1.1") + game.Screen());
            BackHome();
            game.Do("click GUI_Home OnBtnTraining", "wait 1");
            game.PlayRound("760 420");
            // The second Back comes 1.5 seconds after the shot, while the ball is still flying.
            Assert.Contains("sound PLAYERSHOOTBALL", game.Do("wait 1.5") + game.Screen());
            BackHome();
        }
    }

    [Fact]
    public void FiveGamesADayThenPlayIsRefusedUntilTheNextDay()
    {
        using (GameSession game = new GameSession())
        {
            game.Home();
            for (int i = 0; i < 5; i++)
            {
                game.PlayToQuiz();
                game.FinishQuiz();
                game.Do("click GUI_EndScore OnBtnHome", "wait 1");
            }
            string s = game.Screen();
            Assert.Equal(Language.Get("NB_LEFT_GAME") + " : 0", GameSession.Label(s, "lblNbGameLeft"));
            Assert.Contains("[OnBtnPlay] disabled", s);
            // With no games left the Play button is disabled, and clicking it only reports that
            // nothing happens.
            Assert.Contains("nothing happens", game.Do("click GUI_Home OnBtnPlay"));
            DateTime yesterday = DateTime.Today.AddDays(-1);
            // The date is stored as day:month:year without zero padding; the stub writes it to the
            // prefs file at once, so the restart below reads yesterday and resets the count to
            // five.
            PlayerPrefs.SetString("LastDateGame", yesterday.Day + ":" + yesterday.Month + ":" + yesterday.Year);
            game.Restart();
            Assert.Equal(Language.Get("NB_LEFT_GAME") + " : 5", GameSession.Label(game.Home(), "lblNbGameLeft"));
        }
    }

    [Fact]
    public void AFailedRegistrationIsQueuedAndSentAgainAfterTheNextSuccess()
    {
        // Started without a server, the device registration at start-up fails and must be queued
        // in PlayerPrefs under errorListKey.
        using (GameSession game = new GameSession(false))
        {
            game.Do("wait 2");
            Assert.True(PlayerPrefs.HasKey("errorListKey"));
            game.StartServer();
            game.Do("send RegisterDevice RegisterSuccess TOKEN42", "wait 1");
            // The simulated success sends again, so the server log must show exactly two
            // successful registrations carrying TOKEN42, and the queue key must be gone.
            Assert.Equal(2, Regex.Matches(game.output.ToString(), "POST /device/register 200 .*token=TOKEN42").Count);
            Assert.False(PlayerPrefs.HasKey("errorListKey"));
        }
    }
}
