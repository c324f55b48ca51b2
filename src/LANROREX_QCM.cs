/*
 * Serves multiple-choice questions from a static pool. InitQCM parses the Xmls/QCM resource into a
 * QCM instance and reloads the answered-question ids kept in PlayerPrefs; GetQuestion picks a
 * category and draws from it; AnswerQuestion stores the id and updates the streak of wrong
 * answers. All state is static and shared by every caller, and InitQCM must run before the other
 * two because scrptQCM is only assigned there. Answered ids persist under contiguous keys per
 * category, which the reading and clearing loops scan from index 0 up to the first missing key.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System;

public class LANROREX_QCM : MonoBehaviour
{
    /// <summary>
    /// Count of wrong answers in a row, reset to 0 by any right answer; it decides whether hard
    /// questions may be drawn.
    /// </summary>
    static int iNbFalseAnswer = 0;
    /// <summary>
    /// Set only by InitQCM, so GetQuestion and AnswerQuestion dereference null if called before it.
    /// </summary>
    static QCM scrptQCM = null;

    // return une question dans la catégorie déjà tirée aléatoirement en fonction du joueur, des fausses réponces
    public static Question GetQuestion()
    {
        // choix de la catégorie
        QCMCategorie eCat = QCMCategorie.easy;
        // Once five or more answers in a row were wrong, the category stays easy until a right
        // answer resets the streak.
        if (iNbFalseAnswer < 5)
        {
            // Range with int bounds excludes the maximum, so iRand is 0 or 1, giving hard a
            // one-in-two chance.
            int iRand = UnityEngine.Random.Range(0, 2);
            if (iRand == 0)
            {
                eCat = QCMCategorie.hard;
            }
        }

        // si la catégorie n'a plus de question disponible, on relance toutes les questions de la catégorie
        if (eCat == QCMCategorie.easy)
        {
            // An empty list for the chosen category triggers ClearAnsweredQuestion, which deletes
            // that category's stored PlayerPrefs keys before the draw.
            if (scrptQCM.lAvailableEasyQuestions.Count == 0)
            {
                ClearAnsweredQuestion(eCat);
            }
        }
        else if (scrptQCM.lAvailableHardQuestions.Count == 0)
        {
            ClearAnsweredQuestion(eCat);
        }

        // Draws from the chosen category.
        return scrptQCM.GetQuestion(eCat);
    }

    // Answer question and return the answer scripto of the good answer
    public static Answer AnswerQuestion(Question _scrptQuestion, Answer _scrptAnswer)
    {
        // traces
        if (_scrptQuestion.eCategorie == QCMCategorie.easy)
        {
            // The count is raised first and the id stored at the new count minus one, so with a
            // count of 3 the id goes to key _3 and the count becomes 4, keeping the keys
            // contiguous from 0.
            PlayerPrefs.SetInt("NbAnsweredEasyQuestion", PlayerPrefs.GetInt("NbAnsweredEasyQuestion", 0) + 1);
            PlayerPrefs.SetInt("AnsweredEasyQuestion_" + (PlayerPrefs.GetInt("NbAnsweredEasyQuestion", 0) - 1), _scrptQuestion.id);
        }
        else
        {
            PlayerPrefs.SetInt("NbAnsweredHardQuestion", PlayerPrefs.GetInt("NbAnsweredHardQuestion", 0) + 1);
            PlayerPrefs.SetInt("AnsweredHardQuestion_" + (PlayerPrefs.GetInt("NbAnsweredHardQuestion", 0) - 1), _scrptQuestion.id);
        }

        // réponse
        bool bIsGoodAnswer = scrptQCM.AnswerQuestion(_scrptQuestion, _scrptAnswer);

        // Only a right answer resets the streak; each wrong one adds 1.
        if (bIsGoodAnswer)
            iNbFalseAnswer = 0;
        else
            iNbFalseAnswer++;

        // The good answer is returned whether the given answer was right or not, so the caller can
        // show it.
        return _scrptQuestion.scrptGoodAnswer;
    }

    /// <summary>
    /// Rebuilds the answered lists from PlayerPrefs, holding only the id of each placeholder
    /// Question.
    /// </summary>
    static void InitAnsweredQuestions()
    {
        int index = 0;
        Question qTemp;
        // GetInt returns the default -1 for an absent key, so the scan stops at the first gap in
        // the indices.
        while (PlayerPrefs.GetInt("AnsweredEasyQuestion_" + index, -1) != -1)
        {
            qTemp = new Question();
            qTemp.id = PlayerPrefs.GetInt("AnsweredEasyQuestion_" + index, -1);
            scrptQCM.lAnsweredEasyQuestions.Add(qTemp);
            index++;
        }

        index = 0;
        while (PlayerPrefs.GetInt("AnsweredHardQuestion_" + index, -1) != -1)
        {
            qTemp = new Question();
            qTemp.id = PlayerPrefs.GetInt("AnsweredHardQuestion_" + index, -1);
            scrptQCM.lAnsweredHardQuestions.Add(qTemp);
            index++;
        }
    }

    /// <summary>
    /// Deletes keys from index 0 up to the first missing one, then sets the category count back to
    /// 0 so AnswerQuestion restarts at key _0.
    /// </summary>
    static void ClearAnsweredQuestion(QCMCategorie eCategorie)
    {
        if (eCategorie == QCMCategorie.easy)
        {
            int index = 0;
            while (PlayerPrefs.GetInt("AnsweredEasyQuestion_" + index, -1) != -1)
            {
                PlayerPrefs.DeleteKey("AnsweredEasyQuestion_" + index);
                index++;
            }
            PlayerPrefs.SetInt("NbAnsweredEasyQuestion", 0);
        }
        else
        {
            int index = 0;
            while (PlayerPrefs.GetInt("AnsweredHardQuestion_" + index, -1) != -1)
            {
                PlayerPrefs.DeleteKey("AnsweredHardQuestion_" + index);
                index++;
            }
            PlayerPrefs.SetInt("NbAnsweredHardQuestion", 0);
        }
    }


    /// <summary>
    /// Does nothing if the resource is missing or its first node is not named QCM.
    /// </summary>
    public static void InitQCM()
    {
        // init tout le QCM
        XmlDocument xmlDoc = new XmlDocument();
        // Loaded from a Resources folder, so the path has no extension.
        TextAsset txaTxtAsset = Resources.Load("Xmls/QCM", typeof(TextAsset)) as TextAsset;
        if (txaTxtAsset != null)
        {
            xmlDoc.Load(new MemoryStream(txaTxtAsset.bytes));

            // FirstChild is the first node of the document; an XML declaration or comment placed
            // before the root would make the name check fail.
            XmlNode rootNode = xmlDoc.FirstChild;

            // Building into a local instance and assigning it only after the whole parse means an
            // exception from int.Parse leaves scrptQCM as it was.
            if (rootNode.Name == "QCM")
            {
                QCM scrptQCMTemp = new QCM();

                int iNbCategories = rootNode.ChildNodes.Count;

                // first for iterate through categories
                QCMCategorie eCategorie;
                int iGoodAnswerIndex;
                // Each child of the root is a category whose first attribute picks it: the value
                // facile gives easy, any other value gives hard.
                for (int i = 0; i < iNbCategories; i++)
                {
                    // get categorie enum
                    if (rootNode.ChildNodes[i].Attributes[0].Value == "facile")
                        eCategorie = QCMCategorie.easy;
                    else
                        eCategorie = QCMCategorie.hard;

                    // get nb of questions in this categorie
                    int iNbQuestion = rootNode.ChildNodes[i].ChildNodes.Count;
                    // Each child of a category node is one question.
                    XmlNodeList xmlNLQuestion = rootNode.ChildNodes[i].ChildNodes;

                    // instanciate questions + get good Answer index for this question
                    iGoodAnswerIndex = 0;
                    Question scrptTempQuestion;
                    // Attributes are read before the answer children, so answerId is known when
                    // answer ids are compared, whatever the attribute order.
                    for (int j = 0; j < iNbQuestion; j++)
                    {
                        scrptTempQuestion = new Question();

                        // set categorie
                        scrptTempQuestion.eCategorie = eCategorie;

                        // instanciate question content
                        for (int xi = 0; xi < xmlNLQuestion[j].Attributes.Count; xi++)
                        {
                            XmlAttribute asXMLCurentQuestion = xmlNLQuestion[j].Attributes[xi];
                            // Unknown attribute names are ignored; id, point and answerId must
                            // parse as integers or int.Parse throws.
                            switch (asXMLCurentQuestion.Name)
                            {
                                case "id":
                                    scrptTempQuestion.id = int.Parse(asXMLCurentQuestion.Value);
                                    break;
                                case "point":
                                    scrptTempQuestion.iPoint = int.Parse(asXMLCurentQuestion.Value);
                                    break;
                                case "content":
                                    scrptTempQuestion.sContent = asXMLCurentQuestion.Value;
                                    break;
                                case "hint":
                                    scrptTempQuestion.sHint = asXMLCurentQuestion.Value;
                                    break;
                                case "answerId":
                                    iGoodAnswerIndex = int.Parse(asXMLCurentQuestion.Value);
                                    break;
                            }
                        }

                        // set answers
                        XmlNodeList xmlNLAnswer = xmlNLQuestion[j].ChildNodes;
                        // Each child of a question node is one answer, added in document order.
                        for (int k = 0; k < xmlNLAnswer.Count; k++)
                        {
                            Answer scrptTempAnswer = new Answer();
                            for (int xi = 0; xi < xmlNLAnswer[k].Attributes.Count; xi++)
                            {
                                XmlAttribute asXMLCurentAnswer = xmlNLAnswer[k].Attributes[xi];
                                switch (asXMLCurentAnswer.Name)
                                {
                                    case "id":
                                        scrptTempAnswer.id = int.Parse(asXMLCurentAnswer.Value);

                                        // The good answer is the one whose id equals the
                                        // question's answerId; if none matches, scrptGoodAnswer
                                        // stays unset.
                                        if (scrptTempAnswer.id == iGoodAnswerIndex)
                                            scrptTempQuestion.scrptGoodAnswer = scrptTempAnswer;
                                        break;
                                    case "content":
                                        scrptTempAnswer.sContent = asXMLCurentAnswer.Value;
                                        break;
                                }
                            }
                            scrptTempQuestion.AddAnswer(scrptTempAnswer);
                        }

                        // add question to QCM
                        scrptQCMTemp.AddQuestion(scrptTempQuestion);
                    }
                }

                // Must be assigned before InitAnsweredQuestions, which adds to this instance's
                // answered lists.
                scrptQCM = scrptQCMTemp;

                // Answered ids are loaded after parsing, so the computation below can match them
                // against the questions just built.
                InitAnsweredQuestions();
                scrptQCM.ComputeAlreadyAnsweredQuestions();
            }
        }
    }
}
