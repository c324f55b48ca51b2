/*
 * Shows the current player's end-of-game score breakdown, read from
 * LANROREX_DataStatic.GetCurPlayerEndGameInfos each time the GUI is shown, and forwards three
 * buttons to parameterless delegates. The delegates are public fields rather than events, so any
 * code holding this component can assign them, and each one is invoked only when it is non-null.
 */
using UnityEngine;

public class GUI_EndScore : GUI_Base
{
    #region PublicVariables

    public DataStaticCollection.EventSimple evtBtnSend;
    public DataStaticCollection.EventSimple evtBtnHome;
    public DataStaticCollection.EventSimple evtBtnFb;

	public UILabel lblLabelNbSHot;
    public UILabel lblNbShot;
    public UILabel lblSpeedBonus;
    public UILabel lblGoodAnswers;
    public UILabel lblGoodAnswerSpeedBonus;
    public UILabel lblFinalScore;
    #endregion

    protected override void GuiShown()
    {
        base.GuiShown();

        EndGameInfos infos = LANROREX_DataStatic.GetCurPlayerEndGameInfos();

		// Bracketed hex codes are NGUI colour markup and [-] returns to the previous colour; this
		// label shows the successful-shot count, while lblNbShot shows iNbPoint.
		this.lblLabelNbSHot.text = "[000000]"+Language.Get ("SCORE_NB_SHOT") +" ([18c400] "+ infos.iNbSucceedShot.ToString() +"[-] [000000])" ;
        this.lblNbShot.text = infos.iNbPoint.ToString() + " "+Language.Get ("PTS");
        this.lblSpeedBonus.text =  infos.iShotBonusSpeed.ToString()+ " " +Language.Get ("PTS");
        this.lblGoodAnswers.text =  infos.iNbAnswerPoint.ToString()+ " " +Language.Get ("PTS");
        this.lblGoodAnswerSpeedBonus.text =  infos.iAnswerBonusSpeed.ToString()+ " " +Language.Get ("PTS");
        // The total uses the same highlight colour as the shot count, with the points unit back in
        // the base colour.
        this.lblFinalScore.text =  "[18c400]"+infos.iTotalPoint.ToString() +"[-] [000000]"+ Language.Get ("PTS")+ "[-]";

    }



    public void OnBtnSendScore()
    {
        if (this.evtBtnSend != null)
        {
            this.evtBtnSend();
        }
    }
    public void OnBtnHome()
    {
        if (this.evtBtnHome != null)
        {
            this.evtBtnHome();
        }
    }

    public void OnBtnFb()
    {
        if (this.evtBtnFb != null)
        {
            this.evtBtnFb();
        }
    }

}
