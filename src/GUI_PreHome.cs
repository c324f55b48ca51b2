/*
 * Screen with close and pass buttons, each forwarded to its own event with this screen as sender.
 * Once its show tween finishes, it disables the previous GUI's buttons; the ShowGUITween override
 * only calls the base.
 */
using UnityEngine;

public class GUI_PreHome : GUI_Base
{
    #region PublicEvents

    public event ButtonHandler evtBtnCloseClicked;
    public event ButtonHandler evtBtnPassClicked;

    #endregion






    public override void ShowGUITween(GUI_Base _scrptPreviousGUI, int _iOffSet)
    {
        base.ShowGUITween(_scrptPreviousGUI, _iOffSet);
    }

    protected override void TweenShownFinished()
    {
        base.TweenShownFinished();

        this.scrptPreviousGUI.DisableButtons();
    }


    public void OnBtnCloseClicked()
    {
        if (this.evtBtnCloseClicked != null)
        {
            this.evtBtnCloseClicked(this);
        }
    }



    public void OnBtnPassClicked()
    {
        if (this.evtBtnPassClicked != null)
        {
            this.evtBtnPassClicked(this);
        }
    }
}
