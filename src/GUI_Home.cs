/*
 * Home menu. When shown, it greys out and disables the Play button if LANROREX_DataStatic reports
 * no available games, then calls Refresh. Refresh writes the connection status from the player's
 * stored address and the number of games left. Each of the six buttons forwards to its own event
 * with this screen as sender.
 */
using UnityEngine;

public class GUI_Home : GUI_Base
{
    #region PublicEvents

    public event ButtonHandler evtBtnRulesClicked;
    public event ButtonHandler evtBtnAKKAClicked;

    public event ButtonHandler evtBtnRankingClicked;
    public event ButtonHandler evtBtnPlayClicked;
    public event ButtonHandler evtBtnTrainingClicked;
    public event ButtonHandler evtBtnConnectClicked;

    #endregion



    #region PublicVariables



    public UILabel lblTxtBtnPlay;
    public UISprite sprtBallBtnPlay;
    public UIButtonScale scrptBtnScale;
    public UISprite sprtBtnPlay;
    public UIButton btnPlay;
    public UILabel lblBtnConnet;
    public UILabel lblConnetedAs;
	public UILabel lblNbGameLeft;

    #endregion

	protected override void GuiShown()
    {
        base.GuiShown();
		
		// Read once per showing; Refresh does not touch the Play button, so its state changes only
		// when the GUI is shown again.
		bool bHaveGameAvaible=LANROREX_DataStatic.GetNbAvailableGame()>0;

		this.sprtBtnPlay.spriteName = bHaveGameAvaible ? "fond-bouton-vert-standard": "fond-bouton-jeu-base-gris";
		// The sprite, colours and both components switch on the same flag, so the greyed look and
		// the disabled state stay in step.
		this.btnPlay.enabled = bHaveGameAvaible;
		this.scrptBtnScale.enabled = bHaveGameAvaible;
		this.lblTxtBtnPlay.color=bHaveGameAvaible ? Color.white : Color.gray;
		this.sprtBallBtnPlay.color=bHaveGameAvaible ? Color.white : Color.gray;

        this.Refresh();
    }
    public void Refresh()
    {
        // A non-empty sMail counts as connected: the address is shown and the button reads
        // DISCONNECT, so the same OnBtnConnect event serves both connecting and disconnecting.
        if (LANROREX_DataStatic.GetPlayerInfos().sMail != string.Empty)
        {
            this.lblConnetedAs.text = "[ff7e00]" + Language.Get("CONNECTED_AS") + "[-] : " + LANROREX_DataStatic.GetPlayerInfos().sMail;
            this.lblBtnConnet.text = Language.Get("DISCONNECT");
        }
        else
        {
            this.lblConnetedAs.text = string.Empty;
            this.lblBtnConnet.text = Language.Get("CONNECT");
        }
		
		// The count is shown even when it is zero.
		this.lblNbGameLeft.text=Language.Get("NB_LEFT_GAME")+ " : "+LANROREX_DataStatic.GetNbAvailableGame().ToString ();


    }


    public void OnBtnRules()
    {
        if (this.evtBtnRulesClicked != null)
        {
            this.evtBtnRulesClicked(this);
        }
    }
    public void OnBtnAkka()
    {
        if (this.evtBtnAKKAClicked != null)
        {
            this.evtBtnAKKAClicked(this);
        }
    }
    public void OnBtnRanking()
    {
        if (this.evtBtnRankingClicked != null)
        {
            this.evtBtnRankingClicked(this);
        }
    }

    public void OnBtnPlay()
    {
        if (this.evtBtnPlayClicked != null)
        {
            this.evtBtnPlayClicked(this);
        }
    }

    public void OnBtnTraining()
    {
        if (this.evtBtnTrainingClicked != null)
        {
            this.evtBtnTrainingClicked(this);
        }
    }

    public void OnBtnConnect()
    { 
        if (this.evtBtnConnectClicked != null)
        {
            this.evtBtnConnectClicked(this);
        }
    }


}
