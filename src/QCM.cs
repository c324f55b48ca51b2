/*
 * Keeps a quiz's question pool in three pairs of easy and hard lists: every question, those still
 * available to draw, and those already answered. AddQuestion fills the full lists, and
 * ComputeAlreadyAnsweredQuestions derives the available lists from the answered ones. GetQuestion
 * draws at random from the available lists, and AnswerQuestion moves a question from available to
 * answered and reports whether the reply was correct. When both available lists are empty they are
 * refilled from the full lists. A static prevQuestion tries to keep the same question from coming
 * twice in a row.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QCM 
{
	#region Public var methods

	public List<Question> lEasyQuestions;
    public List<Question> lHardQuestions;

    public List<Question> lAvailableEasyQuestions;
    public List<Question> lAvailableHardQuestions;

    public List<Question> lAnsweredEasyQuestions;
    public List<Question> lAnsweredHardQuestions;

    #endregion
	
	#region Methods structure

    public QCM()
    {
        lEasyQuestions = new List<Question>();
        lHardQuestions = new List<Question>();
        lAvailableEasyQuestions = new List<Question>();
        lAvailableHardQuestions = new List<Question>();
        lAnsweredEasyQuestions = new List<Question>();
        lAnsweredHardQuestions = new List<Question>();
    }

    #endregion

    #region Public methods

    public void ComputeAlreadyAnsweredQuestions()
    {
        // Adds the full lists to the available lists without clearing them first. For each
        // answered question it then removes the question in the full list that shares its id,
        // matching by id rather than by reference. If several share an id, the last one found is
        // removed; if none matches, Remove gets null and removes nothing.
        lAvailableEasyQuestions.AddRange(lEasyQuestions);
        lAvailableHardQuestions.AddRange(lHardQuestions);

        Question toRemove = null;
        foreach(Question scrptQuestion in lAnsweredEasyQuestions)
        {
            toRemove = null;
            foreach (Question scrptQuestionAll in lEasyQuestions)
            {
                if (scrptQuestionAll.id == scrptQuestion.id)
                {
                    toRemove = scrptQuestionAll;
                }
            }

            lAvailableEasyQuestions.Remove(toRemove);
        }

        foreach (Question scrptQuestion in lAnsweredHardQuestions)
        {
            toRemove = null;
            foreach (Question scrptQuestionAll in lHardQuestions)
            {
                if (scrptQuestionAll.id == scrptQuestion.id)
                {
                    toRemove = scrptQuestionAll;
                }
            }

            lAvailableHardQuestions.Remove(toRemove);
        }
    }

    //Fetch a question accordingly to its categorie
    public Question GetQuestion(QCMCategorie _eCategorie)
    {
        // Refills both available lists when both are empty, so a used-up pool starts over.
        if (lAvailableEasyQuestions.Count == 0 && lAvailableHardQuestions.Count == 0)
        {
            ClearQuestions();
        }
        // Switches category only when the requested one is empty and the other is not; for
        // example, easy requested with 0 easy and 3 hard available draws from hard.
        if (_eCategorie == QCMCategorie.easy && lAvailableEasyQuestions.Count == 0 && lAvailableHardQuestions.Count > 0)
        {
            _eCategorie = QCMCategorie.hard;
        }
        else if (_eCategorie == QCMCategorie.hard && lAvailableHardQuestions.Count == 0 && lAvailableEasyQuestions.Count > 0)
        {
            _eCategorie = QCMCategorie.easy;
        }
        
        Question scrptQuestion = null;

        if (_eCategorie == QCMCategorie.easy)
        {
            scrptQuestion = lAvailableEasyQuestions[Random.Range(0, lAvailableEasyQuestions.Count)];
            // Avoids repeating the previous question: it rerolls while more than one easy question
            // remains, otherwise it takes a random hard one. If no hard question is left, it
            // refills both lists and draws an easy one, which may again be the previous question.
            if (scrptQuestion == prevQuestion)
            {
                if (lAvailableEasyQuestions.Count > 1)
                {
                    while (scrptQuestion == prevQuestion)
                    {
                        scrptQuestion = lAvailableEasyQuestions[Random.Range(0, lAvailableEasyQuestions.Count)];
                    }
                }
                else if (lAvailableHardQuestions.Count > 0)
                {
                    scrptQuestion = lAvailableHardQuestions[Random.Range(0, lAvailableHardQuestions.Count)];
                }
                else
                {
                    ClearQuestions();
                    scrptQuestion = lAvailableEasyQuestions[Random.Range(0, lAvailableEasyQuestions.Count)];
                }
            }  
        }
        else
        {
            // Mirror of the easy branch with the roles of easy and hard swapped.
            scrptQuestion = lAvailableHardQuestions[Random.Range(0, lAvailableHardQuestions.Count)];
            if (scrptQuestion == prevQuestion)
            {
                if (lAvailableHardQuestions.Count > 1)
                {
                    while (scrptQuestion == prevQuestion)
                    {
                        scrptQuestion = lAvailableHardQuestions[Random.Range(0, lAvailableHardQuestions.Count)];
                    }
                }
                else if (lAvailableEasyQuestions.Count > 0)
                {
                    scrptQuestion = lAvailableEasyQuestions[Random.Range(0, lAvailableEasyQuestions.Count)];
                }
                else
                {
                    ClearQuestions();
                    scrptQuestion = lAvailableHardQuestions[Random.Range(0, lAvailableHardQuestions.Count)];
                }
            }
        }
        prevQuestion = scrptQuestion;
        return prevQuestion;
    }

    /// <summary>
    /// Static, so it is shared by every QCM instance.
    /// </summary>
    private static Question prevQuestion = null;

    /// <summary>
    /// Restores both available lists to the full lists; the answered lists are left unchanged.
    /// </summary>
    private void ClearQuestions()
    {
        lAvailableEasyQuestions.Clear();
        lAvailableEasyQuestions.AddRange(lEasyQuestions);

        lAvailableHardQuestions.Clear();
        lAvailableHardQuestions.AddRange(lHardQuestions);
    }
    
    //Debug method for viewing the data in the console
    public void Log()
    {
        Debug.Log("Questions Facile : ");
        foreach (Question question in lEasyQuestions)
        {
            question.Log();
        }

        Debug.Log("Questions Difficile : ");
        foreach (Question question in lHardQuestions)
        {
            question.Log();
        }
    }

    public void AddQuestion(Question _scrptQuestion)
    {
        // The category decides the list; duplicates are skipped by reference, not by id.
        if(_scrptQuestion.eCategorie == QCMCategorie.easy)
        {
            if (!lEasyQuestions.Contains(_scrptQuestion))
            {
                lEasyQuestions.Add(_scrptQuestion);
            }
        }
        else
        {
            if(!lHardQuestions.Contains(_scrptQuestion))
            {
                lHardQuestions.Add(_scrptQuestion);
            }
        }
    }

    public bool AnswerQuestion(Question _scrptQuestion, Answer _scrptAnswer)
    {
        // Records the question as answered and removes it from its available list, so it is not
        // drawn again until a refill. Returns true when the answer's id equals the good answer's
        // id.
        if (_scrptQuestion.eCategorie == QCMCategorie.easy)
        {
            lAnsweredEasyQuestions.Add(_scrptQuestion);
            lAvailableEasyQuestions.Remove(_scrptQuestion);
        }
        else
        {
            lAnsweredHardQuestions.Add(_scrptQuestion);
            lAvailableHardQuestions.Remove(_scrptQuestion);
        }

        return _scrptQuestion.scrptGoodAnswer.id == _scrptAnswer.id;
    }

    #endregion

}
