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
	
	public void ReadConfig() {
		   DontDestroyOnLoad (gameObject);
		   config = new Dictionary<string, System.Object>();
		
		config.Add("serverUrl", "https://api.game-server.example/");
		config.Add("fbAppId", "YOUR_FACEBOOK_APP_ID");
		config.Add("fbShareUrl", "https://apps.facebook.com/your-app-namespace");
		configLoaded = true;		
		WebServices.Instance.InitWebServices();
		FbConnect.Init();
		RegisterDevice.Instance.Register();
	}
}
