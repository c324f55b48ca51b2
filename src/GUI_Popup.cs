/*
 * Shows the title and content of a PopupMessage, which must be set with SetPopupMessage before the
 * GUI is shown because GuiShown reads its fields. Once the show tween finishes, it disables the
 * previous GUI's buttons, and it re-enables them after the hide tween. Cancel raises
 * evtBtnBackClicked.
 */
using UnityEngine;

public class GUI_Popup : GUI_Base
{
    #region PublicEvents

    public event ButtonHandler evtBtnBackClicked;

    #endregion



    #region PublicVariables

    public UILabel lblTitle;
    public UILabel lblContent;


    private PopupMessage popupMessage;
    #endregion

    public void SetPopupMessage(PopupMessage _popupMessage)
    {
        this.popupMessage = _popupMessage;
    }

    protected override void GuiShown()
    {
        base.GuiShown();
        // With no message set, popupMessage is null and this line throws.
        this.lblTitle.text = this.popupMessage.sPopupMessageTitle;
        this.lblContent.text = this.popupMessage.sPopupMessageContent;
    }

    protected override void TweenShownFinished()
    {
        base.TweenShownFinished();

        this.scrptPreviousGUI.DisableButtons();
    }

    protected override void TweenHidenFinished()
    {
        base.TweenHidenFinished();

        this.scrptPreviousGUI.EnableButtons();
    }

    public void Cancel()
    {
        if (this.evtBtnBackClicked != null)
        {
            this.evtBtnBackClicked(this);
        }
    }
}
