/*
 * Forwards its OnSelect focus change to the script in scrpt by SendMessage, for example
 * GUI_Connect.OnSelect.
 */
using UnityEngine;

public class GUI_Input : MonoBehaviour
{
    #region PublicVariables

    public MonoBehaviour scrpt;

    #endregion

    #region Events

    public void OnSelect(bool isSelected)
    {
        this.scrpt.SendMessage("OnSelect", isSelected);
    }

    #endregion
}
