/*
 * Holds static game-wide state: the current player's mail, id and score, the latest end-of-game
 * breakdown, a leaderboard kept both as an id-keyed dictionary and as a list, and a daily play
 * allowance persisted through PlayerPrefs. Init must run first, because it creates the player
 * record that the setters dereference. The allowance is restored from "NbAvailableGame" and
 * refilled to iNbGamePerDay whenever the date saved under "LastDateGame" is not today.
 * DecrementNbAvailableGame saves both keys after each game.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class EndGameInfos
{
	public int					iNbSucceedShot;
	public int             		iNbPoint;
	public int             		iShotBonusSpeed;
	
	public int		            iNbAnswer;
	public int		            iNbAnswerPoint;
	public int		            iAnswerBonusSpeed;
	
	public int                	iTotalPoint;
	
	public EndGameInfos()
	{
		iNbSucceedShot = 0;
		iNbPoint = 0;
		iShotBonusSpeed = 0;
		
		iNbAnswer = 0;
		iNbAnswerPoint = 0;
		iAnswerBonusSpeed = 0;
		
		iTotalPoint = 0;
	}
	
	/// <summary>
	/// Adds the four point components and stores the sum in iTotalPoint, for example 100 + 30 + 400
	/// + 50 = 580. The counts iNbSucceedShot and iNbAnswer are not part of the sum.
	/// </summary>
	public int ComputeTotoalScore()
	{
		iTotalPoint = iNbPoint + iShotBonusSpeed + iNbAnswerPoint + iAnswerBonusSpeed;
		
		return iTotalPoint;
	}
}

[Serializable]
public class PopupMessage
{
	public string	sPopupMessageTitle;
	public string	sPopupMessageContent;
	
	public PopupMessage(string _sTitle, string _sContent)
	{
		sPopupMessageTitle = _sTitle;
		sPopupMessageContent = _sContent;
	}
}

[Serializable]
public class CurrentPlayerInfos
{
	public string	sId;
	public string	sMail;
	public int		iScore;
	
	public PlayerScore	playerScore;
	
	public CurrentPlayerInfos()
	{
		sMail = string.Empty;
		iScore = 0;
		sId = string.Empty;
		playerScore = null;
	}
	
	public CurrentPlayerInfos(string _sMail, int _iScore, string _sId, PlayerScore	_playerScore)
	{
		sMail = _sMail;
		iScore = _iScore;
		sId = _sId;
		playerScore = _playerScore;
	}
}

[Serializable]
public class PlayerScore
{
	public string	sId;
	public int		iRank;
	public string	sPlayerName;
	public int		iScore;
	
	public PlayerScore(string _sId, string _sPlayerName, int _iRank, int _iScore)
	{
		sId = _sId;
		sPlayerName = _sPlayerName;
		iRank = _iRank;
		iScore = _iScore;
	}
}

public class LANROREX_DataStatic : MonoBehaviour
{	
	public static int					iGoalPointValue = 20;
	public static float					fBonusSpeedGoalPointValue = 300.0f;
	
	public static float					fBonusSpeedAnswerPointValue = 800.0f;
	public static int					iQuestionFactorPointValue = 400;
		
	public static string		   		sMainSceneName = "Main Robin";
		
	public static int					iNbQcmQuestionToDo = 2;
	
	// up to 5 times per day
	private static int                  iNbAvailableGame;
	private static DateTime             dateLastGame;
	/// <summary>
	/// Init uses this as the refill value, so SetNbGamePerDay changes only refills made by later
	/// Init calls, not the count already loaded.
	/// </summary>
	private static int					iNbGamePerDay = 5;
		
    private static EndGameInfos         curEndGameInfos;
	private static CurrentPlayerInfos	curPlayerInfos;
	
	private static Dictionary<string, PlayerScore>  dPlayerScore;
	private static List<PlayerScore>				lPlayerScore;
	
	// statics functions
    static public void Init()
    {			
		curPlayerInfos = new CurrentPlayerInfos();
		curPlayerInfos.sMail = PlayerPrefs.GetString("PlayerMail", string.Empty);
		dPlayerScore = new Dictionary<string, PlayerScore>();
		lPlayerScore = new List<PlayerScore>();

		// A value of -1 means nothing has been saved yet, and that case gets a full allowance.
		iNbAvailableGame = PlayerPrefs.GetInt("NbAvailableGame", -1);

		if(iNbAvailableGame == -1)
		{
			iNbAvailableGame = iNbGamePerDay;
		}
		else
		{
			DateTime dateLastGame = GetLastDateGame();
			
			// If the saved day differs in any part from today, the allowance resets to a full day.
			// A count left over from today is kept. When no date is saved, GetLastDateGame returns
			// today, so the saved count is kept.
			if(dateLastGame.Day != DateTime.Today.Day ||
				dateLastGame.Month != DateTime.Today.Month ||
				dateLastGame.Year != DateTime.Today.Year)
			{
				iNbAvailableGame = iNbGamePerDay;
			}
		}
		
		// Writes the value back so a first launch or a refill survives the next load.
		SaveNbAvailableGame();
    }
	
	public static void SetNbGamePerDay(int _iNbGamePerDay)
	{
		iNbGamePerDay = _iNbGamePerDay;
	}
	
	static DateTime GetLastDateGame()
	{
		string sLastDateGame = PlayerPrefs.GetString("LastDateGame", string.Empty);
		
		if(sLastDateGame != string.Empty)
		{
			// The tokens come in the order SaveLastDateGame writes them: index 0 is the day, 1 the
			// month and 2 the year.
			string[]	arrTokens = sLastDateGame.Split(':');
			
			int iYear = int.Parse(arrTokens[2]);
			int iMonth = int.Parse(arrTokens[1]);
			int iDay = int.Parse(arrTokens[0]);
			
			return new DateTime(iYear, iMonth, iDay);
		}
		
		return DateTime.Today;
	}
	
	static void SaveNbAvailableGame()
	{
		PlayerPrefs.SetInt("NbAvailableGame", iNbAvailableGame);
	}
	
	public static void DecrementNbAvailableGame()
	{
		iNbAvailableGame--;
		// Saves both the count and today's date, so a later Init on the same day keeps the reduced
		// count instead of refilling it.
		SaveNbAvailableGame();
		SaveLastDateGame();
	}
	
	public static void SaveLastDateGame()
	{
		string sNewLastDateGame = string.Empty;
		
		// Day, month and year are written unpadded and joined by colons, the same order
		// GetLastDateGame parses back.
		sNewLastDateGame += DateTime.Today.Day.ToString()+":";
		sNewLastDateGame += DateTime.Today.Month.ToString()+":";
		sNewLastDateGame += DateTime.Today.Year.ToString();
		
		PlayerPrefs.SetString("LastDateGame", sNewLastDateGame);
	}
		
	// EndGameInfos
	public static void SetEndGameInfos(int _iNbSucceedShot, int _iNbPoint, int _iShotBonusSpeed, int _iNbAnswer, int _iNbAnswerPoint, int _iAnswerBonusSpeed, int _iTotalPoint)
	{
		// iTotalPoint is stored exactly as passed; ComputeTotoalScore is not called to recompute
		// it.
		if(curEndGameInfos == null)
		{
			curEndGameInfos = new EndGameInfos();
		}
		
		curEndGameInfos.iNbSucceedShot = _iNbSucceedShot;
		curEndGameInfos.iNbPoint = _iNbPoint;
		curEndGameInfos.iShotBonusSpeed = _iShotBonusSpeed;
		
		curEndGameInfos.iNbAnswer = _iNbAnswer;
		curEndGameInfos.iNbAnswerPoint = _iNbAnswerPoint;
		curEndGameInfos.iAnswerBonusSpeed = _iAnswerBonusSpeed;
		
		curEndGameInfos.iTotalPoint = _iTotalPoint;
	}
	
	public static EndGameInfos GetCurPlayerEndGameInfos()
	{
		// Created on demand, so callers get a zeroed record if no game has set one yet.
		if(curEndGameInfos == null)
		{
			curEndGameInfos = new EndGameInfos();
		}
		
		return curEndGameInfos;
	}
	
	/// <summary>
	/// Both getters return the live containers, so changes a caller makes alter the stored
	/// leaderboard.
	/// </summary>
	public static Dictionary<string, PlayerScore> GetScoresAsDictionary()
	{
		return dPlayerScore;
	}

	public static List<PlayerScore> GetScoresAsList()
	{
		return lPlayerScore;
	}
	
	public static void SetPlayerScore(string _sId, string _sPlayerName, int _iRank, int _iScore)
	{
		AddPlayerScore(_sId, _sPlayerName, _iRank, _iScore);
	}

	public static void ClearPlayerScore()
	{
		dPlayerScore.Clear();
		lPlayerScore.Clear();
	}
	
	/// <summary>
	/// The dictionary gives lookup by id and keeps ids unique, while the list holds the same
	/// objects in insertion order until SortScores runs. A new id creates one PlayerScore that both
	/// containers share, and a known id is updated in place.
	/// </summary>
	public static void AddPlayerScore(string _sId, string _sPlayerName, int _iRank, int _iScore)
	{
		if(dPlayerScore == null)
		{
			dPlayerScore = new Dictionary<string, PlayerScore>();
			lPlayerScore = new List<PlayerScore>();
		}
		
		if(!dPlayerScore.ContainsKey(_sId))
		{
			PlayerScore scoreToAdd = new PlayerScore(_sId, _sPlayerName, _iRank, _iScore);
			
			// Links the signed-in player's leaderboard entry to curPlayerInfos. This reads
			// curPlayerInfos, which Init creates.
			if(_sId == curPlayerInfos.sId)
			{
				curPlayerInfos.playerScore = scoreToAdd;
			}
			
			dPlayerScore.Add(_sId, scoreToAdd);
			lPlayerScore.Add(scoreToAdd);
		}
		else
		{
			dPlayerScore[_sId].sPlayerName = _sPlayerName;
			dPlayerScore[_sId].iRank = _iRank;
			dPlayerScore[_sId].iScore = _iScore;
			
			// Both containers reference the same object, so the dictionary update above already
			// shows through the list. This index lookup finds that same object.
			int index = lPlayerScore.IndexOf(dPlayerScore[_sId]);
			
			lPlayerScore[index].sPlayerName = _sPlayerName;
			lPlayerScore[index].iRank = _iRank;
			lPlayerScore[index].iScore = _iScore;
		}
	}
	
	public static void SortScores()
	{
		if(lPlayerScore != null)
		{
			// Sorts by ascending rank, so ranks 3, 1, 2 become 1, 2, 3. List.Sort is not stable,
			// so entries with equal rank may change order.
			lPlayerScore.Sort
			(
			    delegate(PlayerScore firstScore, PlayerScore nextScore)
			    {
			        return firstScore.iRank.CompareTo(nextScore.iRank);
			    }
			);
		}
	}
	
	public static void RemovePlayerScore(string _sId)
	{
		// If the containers don't exist yet, they are only created. An unknown id does nothing.
		if(dPlayerScore == null)
		{
			dPlayerScore = new Dictionary<string, PlayerScore>();
			lPlayerScore = new List<PlayerScore>();
		}
		else if(dPlayerScore.ContainsKey(_sId))
		{
			// The list entry is found through the dictionary's object reference, so it has to be
			// removed before the key is dropped.
			lPlayerScore.Remove(dPlayerScore[_sId]);
			dPlayerScore.Remove(_sId);
		}
	}
	
	public static void SetCurPlayerMail(string _sConnectedMail)
	{
		curPlayerInfos.sMail = _sConnectedMail;
	}
	
	public static void SetCurPlayerId(string _sId)
	{
		curPlayerInfos.sId = _sId;
	}
	
	public static void SetCurPlayerInfos(string _sConnectedMail, int _iScore, string _sId)
	{
		curPlayerInfos.sMail = _sConnectedMail;
		curPlayerInfos.iScore = _iScore;
		curPlayerInfos.sId = _sId;
	}
	
	public static void SavePlayerMail()
	{
		PlayerPrefs.SetString("PlayerMail", curPlayerInfos.sMail);
	}
	
	public static void ResetPlayerMail()
	{
		// Clears both the in-memory mail and the saved one, so a later RollbackPlayerMail also
		// yields an empty mail.
		curPlayerInfos.sMail = string.Empty;
		
		PlayerPrefs.SetString("PlayerMail", string.Empty);
	}
	
	public static void RollbackPlayerMail()
	{
		// Undoes any SetCurPlayerMail not yet saved with SavePlayerMail. If the key is absent,
		// PlayerPrefs returns an empty string.
		curPlayerInfos.sMail = PlayerPrefs.GetString("PlayerMail");
	}
	
	public static CurrentPlayerInfos	GetPlayerInfos()
	{
		return curPlayerInfos;
	}
	
	public static int   GetNbAvailableGame()
	{
		return iNbAvailableGame;
	}
}
