/*
 * Serializable answer option holding an id and text; QCM.AnswerQuestion scores a reply by
 * comparing ids, and Log prints at most ten characters.
 */
using UnityEngine;

[System.Serializable]
public class Answer
{


    #region Public var members
    public int id;
    public string sContent;
    #endregion

    #region Methods

    public Answer(int _id, string _sContent)
    {
        this.id = _id;
        this.sContent = _sContent;
    }

    public Answer()
    {}

    public void Log()
    {
        Debug.Log("Response id :" + this.id + " Content : " + sContent.Substring(0, Mathf.Min(10, sContent.Length)) + "...");
    }
    #endregion
}
