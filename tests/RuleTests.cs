// Tests of the rules the game rests on: voice lines by hit point, the final score and speed bonus,
// the quiz's choice of questions, the daily count by date, the time format and the rank helpers.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void EachHitPointGetsItsVoiceLine()
    {
        // The session is disposed when the using block ends, so each test gets its own and leaves
        // none running.
        using (GameSession game = new GameSession())
        {
            game.Home();
            game.Do("click GUI_Home OnBtnTraining", "wait 1.5");
            (int x, int y) keeper = game.Keeper();
            // The output of the tap is joined with the screen read after it, so the voice line
            // counts whether it shows up in either.
            Assert.Contains("sound TIRGARDIEN", game.Do("tap " + keeper.x + " " + keeper.y) + game.Screen());
            // A tap 60 units to the right of the keeper is expected to count as near the keeper,
            // not on him.
            Assert.Contains("sound TIRPROCHEGARDIEN", game.Do("tap " + (keeper.x + 60) + " " + keeper.y) + game.Screen());
            Assert.Contains("sound TIROK", game.Do("tap " + game.AwayFromKeeper()) + game.Screen());
            Assert.Contains("sound TIRLEFT", game.Do("tap 30 400") + game.Screen());
            game.StopGaugeAtMid();
            game.Do("wait 4");
            // The edge taps expect a low y to be the bottom and a high y to be the top: y 740
            // gives TIRTOP and y 20 gives TIRBOTTOM.
            Assert.Contains("sound TIRRIGHT", game.Do("tap 994 400") + game.Screen());
            Assert.Contains("sound TIRTOP", game.Do("tap 512 740") + game.Screen());
            Assert.Contains("sound TIRBOTTOM", game.Do("tap 512 20") + game.Screen());
        }
    }

    [Fact]
    public void TheFinalScoreIsTheGoalsSquaredWithASpeedBonus()
    {
        using (GameSession game = new GameSession())
        {
            game.Home();
            // The bonus clock runs from the frame the run's first round starts to the frame of the miss.
            Func<string, float> TimeOfSound = _sSound =>
            {
                // The loop polls in steps of 0.02 s for at most 600 steps, which is about 12 s. It
                // returns Time.time on the first step whose output names the sound.
                for (int i = 0; i < 600; i++)
                    if ((game.Do("wait 0.02") + game.Screen()).Contains("sound " + _sSound))
                        return Time.time;
                // If the sound is not heard within those steps, the test fails here with the
                // sound's name.
                throw new Xunit.Sdk.XunitException(_sSound + " never plays");
            };
            game.Do("click GUI_Home OnBtnPlay", "wait 1", "click GUI_PreTutorial OnBtnPlay");
            float fStart = TimeOfSound("FOULECALME");
            game.Do("wait 1");
            game.PlayRound(game.AwayFromKeeper());
            game.Do("wait 3.6");
            game.PlayRound(game.AwayFromKeeper());
            game.Do("wait 3.6");
            // A tap at 30 700 is expected to miss, which ends the run and plays FOULEDECUE.
            game.PlayRound("30 700");
            float fMiss = TimeOfSound("FOULEDECUE");
            EndGameInfos infos = LANROREX_DataStatic.GetCurPlayerEndGameInfos();
            Assert.Equal(2, infos.iNbSucceedShot);
            // The score is goals times goals times the goal value. With two goals and a goal value
            // of 100, that is 2*2*100 = 400.
            Assert.Equal(2 * 2 * LANROREX_DataStatic.iGoalPointValue, infos.iNbPoint);
            // The bonus is goals divided by elapsed seconds, times the bonus value, rounded down.
            // For example, 2 goals in 10 s with a bonus value of 50 gives floor(0.2*50) = 10.
            Assert.Equal(Mathf.FloorToInt(2 / (fMiss - fStart) * LANROREX_DataStatic.fBonusSpeedGoalPointValue), infos.iShotBonusSpeed);
        }
    }

    /// <summary>
    /// The helper builds a question whose answer 0 is the right one and answer 1 the wrong one.
    /// </summary>
    static Question Question(int _id, QCMCategorie _eCategorie)
    {
        Question question = new Question(_id, _eCategorie, "question " + _id, "indice");
        // The assignment inside the call makes the right answer the same object that is added to
        // the list.
        question.AddAnswer(question.scrptGoodAnswer = new Answer(0, "bonne"));
        question.AddAnswer(new Answer(1, "mauvaise"));
        return question;
    }

    [Fact]
    public void TheQuizAvoidsTheLastQuestionFallsBackOnTheOtherCategoryAndRefillsWhenAllAreAnswered()
    {
        QCM qcm = new QCM();
        Question easy = Question(1, QCMCategorie.easy), hard = Question(2, QCMCategorie.hard);
        qcm.AddQuestion(easy);
        qcm.AddQuestion(hard);
        qcm.ComputeAlreadyAnsweredQuestions();
        // The first draw honours the category. The second avoids repeating the hard question and
        // falls back on the easy one.
        Assert.Same(hard, qcm.GetQuestion(QCMCategorie.hard));
        Assert.Same(easy, qcm.GetQuestion(QCMCategorie.hard));
        // AnswerQuestion returns true for the right answer and false for a wrong one.
        Assert.True(qcm.AnswerQuestion(hard, hard.scrptGoodAnswer));
        Assert.False(qcm.AnswerQuestion(easy, easy.lAnswers[1]));
        // Once both questions are answered, neither list has any left.
        Assert.Empty(qcm.lAvailableEasyQuestions.Concat(qcm.lAvailableHardQuestions));
        // When nothing is left, the lists are refilled. Each list keeps its question after this
        // draw, so drawing alone does not remove it.
        Assert.Same(hard, qcm.GetQuestion(QCMCategorie.easy));
        Assert.Single(qcm.lAvailableEasyQuestions);
        Assert.Single(qcm.lAvailableHardQuestions);

        // A bank of hard questions alone, all answered, still gives one when an easy one is asked.
        QCM hardOnly = new QCM();
        hardOnly.AddQuestion(hard);
        hardOnly.ComputeAlreadyAnsweredQuestions();
        hardOnly.AnswerQuestion(hard, hard.scrptGoodAnswer);
        Assert.Same(hard, hardOnly.GetQuestion(QCMCategorie.easy));
    }

    [Fact]
    public void AnsweredHardQuestionsStayAnsweredAfterARestartAndFiveWrongAnswersGiveEasyQuestions()
    {
        using (GameSession game = new GameSession(false))
        {
            LANROREX_QCM.InitQCM();
            // Up to 50 draws are made to find a hard question. First throws if none turns up.
            Question hard = Enumerable.Range(0, 50).Select(i => LANROREX_QCM.GetQuestion()).First(q => q.eCategorie == QCMCategorie.hard);
            LANROREX_QCM.AnswerQuestion(hard, hard.scrptGoodAnswer);
            // Calling InitQCM again stands for a restart. The answered question must stay out of
            // the draws after it.
            LANROREX_QCM.InitQCM();
            Question[] tDrawn = Enumerable.Range(0, 30).Select(i => LANROREX_QCM.GetQuestion()).ToArray();
            Assert.Contains(tDrawn, q => q.eCategorie == QCMCategorie.hard);
            Assert.DoesNotContain(tDrawn, q => q.id == hard.id);

            Question other = Question(99, QCMCategorie.hard);
            // Question 99 is not in the bank. Answering it wrong five times is expected to switch
            // all later draws to easy questions.
            for (int i = 0; i < 5; i++)
                LANROREX_QCM.AnswerQuestion(other, other.lAnswers[1]);
            Assert.All(Enumerable.Range(0, 20).Select(i => LANROREX_QCM.GetQuestion()), q => Assert.Equal(QCMCategorie.easy, q.eCategorie));
        }
    }

    [Fact]
    public void TheDailyCountGoesDownKeepsTheDayAndIsFiveAgainOnAnotherDay()
    {
        using (GameSession game = new GameSession(false))
        {
            LANROREX_DataStatic.Init();
            Assert.Equal(5, LANROREX_DataStatic.GetNbAvailableGame());
            LANROREX_DataStatic.DecrementNbAvailableGame();
            Assert.Equal(4, PlayerPrefs.GetInt("NbAvailableGame"));
            // The saved date is day:month:year without zero padding.
            Assert.Equal(DateTime.Today.Day + ":" + DateTime.Today.Month + ":" + DateTime.Today.Year, PlayerPrefs.GetString("LastDateGame"));
            LANROREX_DataStatic.Init();
            Assert.Equal(4, LANROREX_DataStatic.GetNbAvailableGame());
            DateTime lastYear = DateTime.Today.AddYears(-1);
            // A date one year back makes the next Init treat today as a new day and reset the
            // count to 5.
            PlayerPrefs.SetString("LastDateGame", lastYear.Day + ":" + lastYear.Month + ":" + lastYear.Year);
            LANROREX_DataStatic.Init();
            Assert.Equal(5, LANROREX_DataStatic.GetNbAvailableGame());
        }
    }

    [Fact]
    public void TimesAreFormattedAsMinutesSecondsAndHundredths()
    {
        Assert.Equal("00'00\"00", LANROREX_StaticFunctions.SecondsToFormatedString(0f));
        // For 65.25 s: 65/60 gives 1 minute, 65 mod 60 gives 5 seconds, and .25 gives 25
        // hundredths, so "01'05\"25".
        Assert.Equal("01'05\"25", LANROREX_StaticFunctions.SecondsToFormatedString(65.25f));
        Assert.Equal("10'00\"50", LANROREX_StaticFunctions.SecondsToFormatedString(600.5f));
    }

    [Fact]
    public void RanksGetTheirPictureAndSuffix()
    {
        // Ranks start at 0, and every rank from 3 upward shares picto_rank4.
        Assert.Equal(new[] { "picto_rank1", "picto_rank2", "picto_rank3", "picto_rank4", "picto_rank4" }, new[] { 0, 1, 2, 3, 9 }.Select(LANROREX_StaticFunctions.GetImageNameForRank));
        // The suffixes are compared after passing through Language.Get, so the test follows the
        // current language.
        Assert.Equal(new[] { "ST", "ND", "RD", "TH", "TH" }.Select(Language.Get), new[] { 0, 1, 2, 3, 9 }.Select(LANROREX_StaticFunctions.GetExposantForRank));
    }
}
