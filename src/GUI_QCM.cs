/*
 * Runs a multiple-choice quiz. When shown, it resets counters and hides all controls; once the
 * show tween ends, it enables the colliders and asks GetQuestion for the first question.
 * GetQuestion either displays the next question on up to four answer buttons or, once the count of
 * correct answers reaches LANROREX_DataStatic.iNbQcmQuestionToDo, writes answer points and a speed
 * bonus into the end-game infos, decrements the available games and raises evtQCMOver. Each
 * OnAnswerN calls Answer, which counts the answer, checks it and shows the result panel. Wrong
 * answers do not end the quiz; they only add questions.
 */
using UnityEngine;

public class GUI_QCM : GUI_Base
{
    #region PublicEvents

    public DataStaticCollection.EventSimple evtQCMOver;

    #endregion

    #region PublicVariables

    public UILabel lblNextQuestionBtn;
    public UILabel lblNbQuestionLeft;

    public UILabel lblBtnFalse;
    public UILabel lblBtnGood;
    public GameObject goBtnFalse;
    public Transform  trsfBtnGood;

    public GameObject goAnswer;
    public UILabel lblHint;
    public UILabel lblWinLoose;
    public UILabel lblTimer;

    public GameObject[] tgoButtonAnswers;
    public UILabel[] tLblAnswers;
    public UILabel lblQuestion;
   
    public GameObject goBtnNextQuextion;
    #endregion





    #region Privates

    private Question curQuestion;

    /// <summary>
    /// Both grow only while a question is open. fTimer feeds the speed bonus and is reset at the
    /// first question; fTimerTot drives the on-screen timer and is reset in GuiShown.
    /// </summary>
    private float fTimer;
    private float fTimerTot;

    /// <summary>
    /// iPoint holds the last correctly answered question's points, and iTotPoint holds their sum
    /// for this run.
    /// </summary>
    private int iPoint;
    private int iTotPoint;

    private bool bUpdateTimer;
	
	/// <summary>
	/// iNbGoodQuestions decides when the quiz ends, while iNbQuestions counts every answer given
	/// and divides the answer score.
	/// </summary>
	private int iNbGoodQuestions;
	private int iNbQuestions;

    #endregion






    #region Functions


    protected override void Awake()
    {
        base.Awake();

        // Done in Awake, so the question source is initialised once per component, before any
        // showing.
        LANROREX_QCM.InitQCM();
    }



    protected override void GuiShown()
    {
        base.GuiShown();

        this.bUpdateTimer = false;
        this.lblHint.text = string.Empty;

        NGUITools.SetActive(this.goBtnNextQuextion, false);

        NGUITools.SetActive(this.lblTimer.gameObject, false);

        NGUITools.SetActive(this.goAnswer, false);

        foreach (GameObject curButton in this.tgoButtonAnswers)
        {
            NGUITools.SetActive(curButton, false);
        }

        this.lblNbQuestionLeft.text = string.Empty;

        this.lblQuestion.text = string.Empty;

        this.iPoint = 0;
		this.iNbGoodQuestions=0;
        this.iTotPoint = 0;
		this.fTimerTot=0;
		
		this.iNbQuestions=0;
    }

    protected override void TweenShownFinished()
    {
        base.TweenShownFinished();

        foreach (GameObject curButton in this.tgoButtonAnswers)
        {
            curButton.collider.enabled = true;
        }
        // Colliders are re-enabled only after the show tween, just before the first question
        // appears.
        this.goBtnNextQuextion.collider.enabled = true;

        this.GetQuestion();
    }


    public void GetQuestion()
    {
        // The end test runs each time GetQuestion is called, so it also handles a required count
        // of zero on the first call.
        if (this.iNbGoodQuestions >= LANROREX_DataStatic.iNbQcmQuestionToDo)
        {
            EndGameInfos endGameInfo = LANROREX_DataStatic.GetCurPlayerEndGameInfos();
			// Score shrinks with the number of attempts: with a factor of 100, 2 answers give
			// ceil(2/2 × 100) = 100 and 4 answers give 50. It assumes at least one answer has been
			// given.
			endGameInfo.iNbAnswerPoint=Mathf.CeilToInt((2.0f/this.iNbQuestions)* LANROREX_DataStatic.iQuestionFactorPointValue);
			
			Debug.Log("test"+Mathf.CeilToInt(2/this.iNbQuestions));
			Debug.Log("iQuestionFactorPointValue"+LANROREX_DataStatic.iQuestionFactorPointValue);
			Debug.Log("iNbQuestions"+this.iNbQuestions);
			Debug.Log("iNbAnswerPoint"+endGameInfo.iNbAnswerPoint);

            // Faster answering earns more: with a value of 200 and fTimer = 20 s, the bonus is
            // ceil(200 / 20) = 10.
            endGameInfo.iAnswerBonusSpeed = Mathf.CeilToInt((1.0f / this.fTimer) * LANROREX_DataStatic.fBonusSpeedAnswerPointValue);
			Debug.Log("ftimer "+this.fTimer);

            endGameInfo.iNbAnswer = this.iNbQuestions;

            // Called after the three fields above are written, so the total includes them.
            endGameInfo.ComputeTotoalScore();

            if (this.evtQCMOver != null)
            {
                // The available-game count is decremented only when evtQCMOver has a listener, in
                // the same step that raises it.
                LANROREX_DataStatic.DecrementNbAvailableGame ();
                this.evtQCMOver();
            }
        }
        else
        {
			// Picks the plural or singular wording: with 3 required and 2 correct, 1 remains, so
			// QCM_NB_QUESTION_LEFT_2 is used.
			if(LANROREX_DataStatic.iNbQcmQuestionToDo-this.iNbGoodQuestions > 1){
				
				this.lblNbQuestionLeft.text = "[000000]" + Language.Get("QCM_NB_QUESTION_LEFT_0") + "[-] [18c400]" + (LANROREX_DataStatic.iNbQcmQuestionToDo - this.iNbGoodQuestions) + "[-] [000000] " + Language.Get("QCM_NB_QUESTION_LEFT_1");
			}else{
				
				this.lblNbQuestionLeft.text = "[000000]" + Language.Get("QCM_NB_QUESTION_LEFT_0") + "[-] [18c400]" + (LANROREX_DataStatic.iNbQcmQuestionToDo - this.iNbGoodQuestions) + "[-] [000000] " + Language.Get("QCM_NB_QUESTION_LEFT_2");	
			}
            NGUITools.SetActive(this.goAnswer, false);

            this.bUpdateTimer = true;

            // Reset only before the first question of a run, so the speed bonus covers the time
            // spent on all questions.
            if (this.iNbQuestions == 0)
            {
                this.fTimer = 0.0f;
            }

            NGUITools.SetActive(this.lblTimer.gameObject, true);

            NGUITools.SetActive(this.goBtnNextQuextion, false);

            this.curQuestion = LANROREX_QCM.GetQuestion();
            this.lblQuestion.text = this.curQuestion.sContent;

            this.lblHint.text = string.Empty;

            // Exactly four slots, so tgoButtonAnswers and tLblAnswers need at least four entries;
            // unused slots are hidden, and any answers beyond four are never shown.
            for (int i = 0; i < 4; i++)
            {
                if (i < this.curQuestion.lAnswers.Count)
                {
                    NGUITools.SetActive(this.tgoButtonAnswers[i], true);
                    this.tLblAnswers[i].text = this.curQuestion.lAnswers[i].sContent;
                }
                else
                {
                    NGUITools.SetActive(this.tgoButtonAnswers[i], false);
                }
            }
        }
    }

    private void Answer(Answer _scrptAnswer)
    {
		// Counted before the correctness check, so wrong answers also lower the answer score
		// computed in GetQuestion.
		this.iNbQuestions++;
        NGUITools.SetActive(this.goAnswer, true);

        this.bUpdateTimer = false;

        NGUITools.SetActive(this.lblTimer.gameObject, false);

        // A correct answer is detected when LANROREX_QCM.AnswerQuestion returns the very Answer
        // that was chosen.
        if (LANROREX_QCM.AnswerQuestion(this.curQuestion, _scrptAnswer) == _scrptAnswer)
        {
            this.iNbGoodQuestions++;

			// When this correct answer completes the required count, the next button reads
			// ANSWER_END; the following GetQuestion call then ends the quiz.
			if(this.iNbGoodQuestions >= LANROREX_DataStatic.iNbQcmQuestionToDo){
				
				lblNextQuestionBtn.text = Language.Get ("ANSWER_END");
			}else{
				
				lblNextQuestionBtn.text = Language.Get ("NEXT_QUESTION");
			}
			
            this.iPoint = this.curQuestion.iPoint;

            this.iTotPoint += this.iPoint;
			
            this.lblWinLoose.text = "[18c400]" + Language.Get ("ANSWER_TRUE")+ "[-]";
            this.lblHint.text = "[18c400]" + Language.Get ("ANSWER_TRUE_0")+ "[-] [000000] ";

            this.lblHint.text += "\n\n" + this.curQuestion.sHint;

            NGUITools.SetActive(this.goBtnFalse, false);
            // On a correct answer, the wrong-answer box is hidden and the good box is centred at x
            // = 0; on a wrong answer, the good box moves to x = 252 beside the box showing the
            // player's choice.
            this.trsfBtnGood.localPosition = new Vector3(0.0f, 145.0f, 0.0f);
            this.lblBtnGood.text = _scrptAnswer.sContent;
            this.lblBtnFalse.text = string.Empty;
        }
        else
        {	
			lblNextQuestionBtn.text = Language.Get ("NEXT_QUESTION");
			
            this.lblWinLoose.text = "[d60505]" + Language.Get ("ANSWER_FALSE")+"[-]";
            this.lblHint.text = "[d60505]" + Language.Get ("ANSWER_FALSE")+ "[-] [000000]\n\n" + this.curQuestion.sHint;

            NGUITools.SetActive(this.goBtnFalse, true);
            this.trsfBtnGood.localPosition = new Vector3(252.0f, 145.0f, 0.0f);
            this.lblBtnGood.text = this.curQuestion.scrptGoodAnswer.sContent;
            this.lblBtnFalse.text = _scrptAnswer.sContent;
        }

        NGUITools.SetActive(this.goBtnNextQuextion, true);

        // All answer buttons are hidden, so no second answer can be given until GetQuestion runs
        // again.
        for (int i = 0; i < 4; i++)
        {
            NGUITools.SetActive(this.tgoButtonAnswers[i], false);
        }
    }


    private void Update()
    {
        if (this.bUpdateTimer)
        {
            this.fTimer += Time.deltaTime;
			this.fTimerTot +=Time.deltaTime;

            this.lblTimer.text = LANROREX_StaticFunctions.SecondsToFormatedString(this.fTimerTot);
        }
    }
    #endregion

    #region Events


    /// <summary>
    /// The index is safe because GetQuestion hides any button whose slot has no answer.
    /// </summary>
    public void OnAnswer0()
    {
        this.Answer(this.curQuestion.lAnswers[0]);
    }
    public void OnAnswer1()
    {
        this.Answer(this.curQuestion.lAnswers[1]);
    }
    public void OnAnswer2()
    {
        this.Answer(this.curQuestion.lAnswers[2]);
    }
    public void OnAnswer3()
    {
        this.Answer(this.curQuestion.lAnswers[3]);
    }


    #endregion
}
