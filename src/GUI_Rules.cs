/*
 * Both the close button and the home button raise the same evtBtnHomeClicked event, so listeners
 * cannot tell which one was pressed.
 */
using UnityEngine;

public class GUI_Rules : GUI_Base
{
    #region PublicEvents

    public event ButtonHandler evtBtnHomeClicked;

    #endregion

    public void OnBtnCloseClicked()
    {
        if (this.evtBtnHomeClicked != null)
        {
            this.evtBtnHomeClicked(this);
        }
    }

    public void OnBtnHomeClicked()
    {
        if (this.evtBtnHomeClicked != null)
        {
            this.evtBtnHomeClicked(this);
        }
    }
}
