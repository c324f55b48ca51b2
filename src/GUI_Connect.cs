/*
 * Collects a line of text in a popup that serves two modes, connecting or sending a score, chosen
 * by SetMode before the popup is shown. When shown, it clears focus, puts the popup at its resting
 * height, disables the previous GUI's buttons and titles itself by mode; those buttons are
 * re-enabled once the hide tween ends. Validate stores the trimmed text with
 * LANROREX_DataStatic.SetCurPlayerMail and raises whichever event matches the mode. While the
 * field has focus, Update submits on Return or on a newline typed through an IME, and OnSelect
 * swaps placeholder text and raises or lowers the popup.
 */
using UnityEngine;

public class GUI_Connect : GUI_Base
{

    #region PublicEvents

    public event ButtonHandler evtBtnBackClicked;
    public event ButtonHandler evtBtnConnectClicked;
    public event ButtonHandler evtBtnSendScoreClicked;

    #endregion
    #region PublicVariables

    public UILabel lblTitle;
    public UILabel lblError;

    public UIInput scrptInput;

    /// <summary>
    /// Set by SetMode and read in two places: GuiShown uses it for the title and Validate uses it
    /// to pick the event, so it must be set before the GUI is shown.
    /// </summary>
    private DataStaticCollection.GuiConnectType  connectType;
    #endregion


    public void SetMode(DataStaticCollection.GuiConnectType _eMode)
    {
        this.connectType = _eMode;
    }


    protected override void TweenHidenFinished()
    {
        base.TweenHidenFinished();
        
        this.scrptPreviousGUI.EnableButtons();
    }
    protected override void GuiShown()
    {
        base.GuiShown();

        this.bTxtFocused = false;

        // Resting height; OnSelect lifts the popup to 300 while the field has focus, so this also
        // undoes a lift left over from an earlier showing.
        this.trsfPopup.localPosition = new Vector3(0.0f, 97.0f, 0.0f);

        this.scrptPreviousGUI.DisableButtons();

        if (this.connectType == DataStaticCollection.GuiConnectType.ModeConnect)
        {
            this.lblTitle.text = Language.Get("MODE_CONNECT");
        }
        else
        {
            this.lblTitle.text = Language.Get("MODE_SEND_SCORE");
        }
    }


    public void Validate()
    {
		this.bTxtFocused=false;

        // Stored before either event fires so handlers see the trimmed text, for example "  abc "
        // becomes "abc".
        LANROREX_DataStatic.SetCurPlayerMail(this.scrptInput.value.Trim());

        if (this.connectType == DataStaticCollection.GuiConnectType.ModeConnect)
        {
            if (this.evtBtnConnectClicked != null)
            {
                this.evtBtnConnectClicked(this);
            }
        }
        else
        {
            if (this.evtBtnSendScoreClicked != null)
            {
                this.evtBtnSendScoreClicked(this);
            }
        }
    }



    private void Update()
    {
        if (this.bTxtFocused)
        {
            if (Input.GetKey(KeyCode.Return))
            {
                this.Validate();
            }
            else if (Input.compositionString.Length > 0)
            {
                // Only the last two characters of the IME composition are scanned for a newline;
                // with one character, Max(1 - 2, 0) = 0 keeps Substring in range.
                string     str = Input.compositionString.Substring(Mathf.Max(Input.compositionString.Length - 2, 0));

				bool bEnter=false;

                Debug.Log("ime::" + str);

				foreach(char c in str){
					
					Debug.Log("c::" + c);

					if(c=='\n' || c=='\r'){
						
						bEnter=true;
						break;
					}
				}

				if(bEnter==true){
					
					this.Validate();
				}
            }
        }
    }







    private bool    bTxtFocused;
    public Transform trsfPopup;
    /// <summary>
    /// Takes object so a SendMessage call, such as the one in GUI_Input, can deliver a boxed bool;
    /// the cast throws if anything else arrives.
    /// </summary>
    public void OnSelect(object isSelected)
    {
        this.bTxtFocused=(bool)isSelected;

        if (this.bTxtFocused)
        {
            // The localized placeholder is cleared on focus and put back on blur only if the field
            // was left empty, so typed text survives both transitions.
            if (this.scrptInput.value == Language.Get("CONNECT_DEFAULT"))
            {
                this.scrptInput.value = string.Empty;
            }
        }
        else
        {
            if (this.scrptInput.value == string.Empty)
            {
                this.scrptInput.value = Language.Get("CONNECT_DEFAULT");
            }
        }

        // On every platform except Flash, the popup rises to y = 300 while editing and returns to
        // 97, the same rest position GuiShown sets.
        if (Application.platform != RuntimePlatform.FlashPlayer)
        {
            if (this.bTxtFocused)
            {
                this.trsfPopup.localPosition = new Vector3(0.0f, 300.0f, 0.0f);
            }
            else
            {
                this.trsfPopup.localPosition = new Vector3(0.0f, 97.0f, 0.0f);
            }
        }
    }

    public void Cancel()
    {
        if (this.evtBtnBackClicked != null)
        {
            this.evtBtnBackClicked(this);
        }
    }


    
}
