/*
 * Holds shared runtime data as statics: the device record passed between RegisterDevice and
 * WebServices, the notification flag persisted in PlayerPrefs, and the ranking list that
 * FillRanking pushes into LANROREX_DataStatic. LoadFromPlayerPrefs reads the stored flag back, and
 * since it calls InitWebServices, ConfigReader.config must be loaded first.
 */
using System;
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;


public class SaveDataManager {

	static DeviceInfos deviceInfos;
	public static DeviceInfos DeviceInfos {
		get {
			return deviceInfos;
		}
		// Kept in memory only; unlike NotificationStatus, this setter writes nothing to
		// PlayerPrefs.
		set {
			deviceInfos = value;
		}
	}

	static bool notificationStatus = false;
	public static bool NotificationStatus {
		get {
			return notificationStatus;
		}
		// Stored as 1 or 0 and saved at once, so the flag survives a restart.
		set {
			notificationStatus = value;
			
			int nv = 0;
			
			if (notificationStatus) {
				nv = 1;
			}
			
			PlayerPrefs.SetInt ("notificationStatus", nv);
			PlayerPrefs.Save ();
		}
	}
	static Dictionary<string, Ranking> rankingDictionary;
		
	public static Dictionary<string, Ranking> RankingDictionary {
		get {
			return rankingDictionary;
		}
	}

    [Serializable]
    public class Ranking {
			public int score;
			public int rank;
			public string email;
			public string name;
	}

	public static void LoadFromPlayerPrefs ()
	{
		WebServices.Instance.InitWebServices();
		
		if (PlayerPrefs.HasKey ("notificationStatus")) {
			int nv = PlayerPrefs.GetInt ("notificationStatus");
			notificationStatus = nv == 1;
		}

		if (PlayerPrefs.HasKey ("deviceInfos")) {
			deviceInfos = _DeserializeFromPlayerPrefs ("deviceInfos") as DeviceInfos;
		}

		// Built only on the first call; later calls keep the existing dictionary.
		if (rankingDictionary == null) {
			rankingDictionary = new Dictionary<string, Ranking>();

			if (PlayerPrefs.HasKey ("rankingDictionary")) {
				Ranking[] rnks= _DeserializeFromPlayerPrefs ("rankingDictionary") as Ranking[];
				
				for (int i = 0; i < rnks.Length; i++) {
					rankingDictionary.Add (rnks [i].email, rnks [i]);
				}
			}
		}
	}

	public static void FillRanking(List<object> results){

			// The current player is set from the stored mail before any scores are added.
			LANROREX_DataStatic.SetCurPlayerId(LANROREX_DataStatic.GetPlayerInfos().sMail);
			foreach (Dictionary<string,object> item in results) {

				SaveDataManager.Ranking rnk = new Ranking();
				rnk.email = (string)item["email"];
				// Convert.ToInt32 handles MiniJSON's long integers, and a missing key throws
				// KeyNotFoundException.
				rnk.score = Convert.ToInt32(item["score"]);
				rnk.rank = Convert.ToInt32(item["rank"]);
				rnk.name = (string)item["displayName"];
				LANROREX_DataStatic.AddPlayerScore(rnk.email, rnk.name, rnk.rank, rnk.score);
			}
			LANROREX_DataStatic.SortScores();
	}

	private static object _DeserializeFromPlayerPrefs (string key)
	{
		return null;
	}

}
