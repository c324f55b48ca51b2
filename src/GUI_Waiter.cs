/*
 * Waiting overlay that disables the previous GUI's buttons on every way of being shown and
 * re-enables them after the hide tween or GuiHidden. The timed variant adds a TWEAK_WaiterTimeOut
 * component and activates it with this overlay and the duration, and HideGUI stops that timeout.
 * SetText sets the displayed message.
 */
using UnityEngine;

public class GUI_Waiter : GUI_Base
{
    #region PrivateVariables

    private TWEAK_WaiterTimeOut scrptTimeOut;

    #endregion

    #region PublicVariables
    public UILabel lblText;
    #endregion

    public override void ShowGUI(GUI_Base _scrptPreviousGUI)
    {
        base.ShowGUI(_scrptPreviousGUI);

        // The check reads the inherited scrptPreviousGUI after base.ShowGUI, while the call goes
        // to the argument.
        if (this.scrptPreviousGUI != null)
        {
            _scrptPreviousGUI.DisableButtons();
        }
    }

    public void ShowGUI(GUI_Base _scrptPreviousGUI, float _fTimeOut)
    {
        base.ShowGUI(_scrptPreviousGUI);

        if (this.scrptPreviousGUI != null)
        {
            _scrptPreviousGUI.DisableButtons();
        }

        // Each timed show adds a new component, and the field keeps only the latest one.
        this.scrptTimeOut = gameObject.AddComponent<TWEAK_WaiterTimeOut>();

        this.scrptTimeOut.ActivateTimeOut(this, _fTimeOut);
    }

    public override void ShowGUITween(GUI_Base _scrptPreviousGUI, int _iOffSet)
    {
        base.ShowGUITween(_scrptPreviousGUI, _iOffSet);

        if (this.scrptPreviousGUI != null)
        {
            _scrptPreviousGUI.DisableButtons();
        }
    }

    protected override void TweenHidenFinished()
    {
        base.TweenHidenFinished();

        if (this.scrptPreviousGUI != null)
        {
            this.scrptPreviousGUI.EnableButtons();
        }
    }
    
    protected override void GuiHidden()
    {
        base.GuiHidden();

        if (this.scrptPreviousGUI != null)
        {
            this.scrptPreviousGUI.EnableButtons();
        }
    }

    public override void HideGUI()
    {
        base.HideGUI();

        // Only the timed ShowGUI creates scrptTimeOut, so it stays null after untimed shows; the
        // reference is kept after stopping.
        if (this.scrptTimeOut != null)
        {
            this.scrptTimeOut.StopTimeOut();
        }
    }



    public void SetText(string _sText)
    {
        this.lblText.text = _sText;
    }

}
