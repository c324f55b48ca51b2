/*
 * Serializable quiz question holding its category, text, optional hint, point value, answer
 * options and the answer counted as correct. QCM files each question into its easy or hard lists
 * by eCategorie and scores a reply by comparing ids with scrptGoodAnswer.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Question
{

    #region Public var members

    public int id = 0;
    public QCMCategorie eCategorie = QCMCategorie.easy;
    public string sContent;
    public string sHint = null;
    
    public List<Answer> lAnswers; //All associated answers

    public Answer scrptGoodAnswer;

    public int iPoint = 0;
    #endregion
 
    #region Methodes
    public Question(int _id, QCMCategorie _eCategorie, string _sContent, Answer _scrptGoodAnswer, string _sHint)
    {
        this.lAnswers = new List<Answer>();
        this.id = _id;
        this.eCategorie = _eCategorie;
        this.sContent = _sContent;
        this.scrptGoodAnswer = _scrptGoodAnswer;
        this.sHint = _sHint;
    }

    public Question()
    {
        this.lAnswers = new List<Answer>();
    }


    /// <summary>
    /// Leaves scrptGoodAnswer null, so SetGoodAnswer must run before Log or QCM.AnswerQuestion use
    /// this question.
    /// </summary>
    public Question(int _id, QCMCategorie _eCategorie, string _sContent, string _sHint)
    {
        this.lAnswers = new List<Answer>();
        this.id = _id;
        this.eCategorie = _eCategorie;
        this.sContent = _sContent;
        this.sHint = _sHint;
    }

    public void SetGoodAnswer(Answer _scrptGoodAnswer)
    {
        scrptGoodAnswer = _scrptGoodAnswer;
    }

    public void AddAnswer(Answer _scrptAnswer)
    {
        // Duplicates are detected by reference, so two distinct Answer objects with the same id
        // are both kept.
        if (!lAnswers.Contains(_scrptAnswer))
        {
            lAnswers.Add(_scrptAnswer);
        }
    }

    public void Log()
    {
        Debug.Log("Question id :" + this.id + " Categorie " + eCategorie.ToString() + " Content : " + sContent.Substring(0,Mathf.Min(10,sContent.Length)) + "...");       
        foreach (Answer answer in lAnswers)
        {
            answer.Log();
        }
        Debug.Log("GoodReponse id :" + this.scrptGoodAnswer.id);
    }
    #endregion
}
