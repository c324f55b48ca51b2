/*
 * Copies the share settings from ConfigReader.config and uses them to open a score feed dialog;
 * Init must run after the table is filled and before ShareScore.
 */
using UnityEngine;
using System.Collections.Generic;

public class FbConnect
{
	private static string[] permissions;
	public static string fbAppId;
	public static string fbShareUrl;

	public static void Init() {
		fbAppId = ConfigReader.config ["fbAppId"] as string;
		fbShareUrl = ConfigReader.config ["fbShareUrl"] as string;
		Debug.Log ("fbappid:" + fbShareUrl);
		FacebookAndroid.init(true);
		
	}
	
	public static void ShareScore(int score) {
		// The localized SHARE_SCORE_NAME text is a format template, and the score fills its {0}
		// slot.
		string scoreStr = string.Format(Language.Get("SHARE_SCORE_NAME"), score);

		Debug.Log (scoreStr);
		
		Dictionary<string,string> dict = new Dictionary<string, string>();
		dict.Add("app_id", fbAppId);
		dict.Add("link"	, fbShareUrl);
		dict.Add("name", scoreStr);
		dict.Add("description", Language.Get("SHARE_COMMON_DESCRIPTION"));
		dict.Add("picture", Language.Get("SHARE_PICTO"));
		FacebookAndroid.showDialog("feed", dict);
	}
}
