/*
 * Forwards three buttons: home through a ButtonHandler event that passes this screen, and tutorial
 * and play through parameterless public delegate fields that any code may assign.
 */
using UnityEngine;

public class GUI_PreTutorial : GUI_Base
{
    #region PublicEvents

    public event ButtonHandler evtBtnHomeClicked;

    public DataStaticCollection.EventSimple evtOnBtnTutorial;
    public DataStaticCollection.EventSimple evtBtnPlay;
    #endregion

    public void OnBtnPlay()
    {
        if (evtBtnPlay != null)
        {
            evtBtnPlay();
        }
    }

    public void OnBtnTutorial()
    {
        if (this.evtOnBtnTutorial != null)
        {
            this.evtOnBtnTutorial();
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
