/*
 * Builds the shared settings table: built-in defaults first, then any keys from the JSON file at
 * filePath replace them, and only after that starts the services that read the table.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using System;


public class ConfigReader : MonoBehaviour
{

	public static Dictionary<string, System.Object> config;
	public static string filePath;
	public static bool configLoaded;

	public static string result = string.Empty;
	
	void Start() {
		ReadConfig();
	}

	public void ReadConfig() {
		   DontDestroyOnLoad (gameObject);
		   config = new Dictionary<string, System.Object>();
		
		config.Add("serverUrl", "https://api.game-server.example/");
		config.Add("fbAppId", "YOUR_FACEBOOK_APP_ID");
		config.Add("fbShareUrl", "https://apps.facebook.com/your-app-namespace");
		if (System.IO.File.Exists(filePath)) {
			result = System.IO.File.ReadAllText(filePath);
			foreach (KeyValuePair<string, System.Object> entry in Json.Deserialize(result) as Dictionary<string, System.Object>) {
				config[entry.Key] = entry.Value;
			}
		}
		configLoaded = true;		
		// WebServices reads serverUrl and FbConnect reads the share keys from config, and Register
		// ends in a server post, so the table must be complete and this order must hold.
		WebServices.Instance.InitWebServices();
		FbConnect.Init();
		RegisterDevice.Instance.Register();
	}
}
