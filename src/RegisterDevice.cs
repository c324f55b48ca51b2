/*
 * Collects device details into a DeviceInfos record, stores it in SaveDataManager and has
 * WebServices post it. The first post goes out with an empty token, and each registration callback
 * posts it again. The RegisterDevice component is found lazily through Instance and kept across
 * scene loads.
 */
using UnityEngine;
using MiniJSON;
using Random = UnityEngine.Random;

using System;
using System.Security.Cryptography;

using RijndaelManaged_Example;


[Serializable]
public class DeviceInfos
{
	public string udid;
	public string platform;
	public string osVersion;
	public string processorType;
	public string token;
	public bool notificatioEnabled;
	public string lang;
	public string appVersion = "1.0";
}


public class RegisterDevice : MonoBehaviour {

    public const string LOC_FR = "fr";
    public const string LOC_EN = "en";

	private DeviceInfos deviceInfos;

	void OnEnable ()
	{
		DontDestroyOnLoad(transform.gameObject);
	}

	static RegisterDevice instance;
	public static RegisterDevice Instance
	{
		get
		{
			if (!instance)
			{
			    // The lookup runs only while no instance is cached; if none exists, the error is
			    // logged and null is returned.
			    instance = FindObjectOfType(typeof(RegisterDevice)) as RegisterDevice;
			    if (!instance)
			        Debug.LogError ("There needs to be one active RegisterDevice script on a GameObject in your scene.");
			}
			
			return instance;
		}
	}

    void OnApplicationPause(bool isPaused)
    {
     }
    
	public void Register()
	{
		deviceInfos = new DeviceInfos();
		
		deviceInfos.udid = SystemInfo.deviceUniqueIdentifier ;
        deviceInfos.osVersion = SystemInfo.operatingSystem + " " + SystemInfo.deviceModel;
		Debug.Log ("deviceInfos::  "+deviceInfos.osVersion);
        if(deviceInfos.osVersion.Contains("Android")){
			deviceInfos.platform = "android";
		}else if(deviceInfos.osVersion.Contains("iPhone")){
			deviceInfos.platform = "ios";
		}else if(deviceInfos.osVersion.Contains("iPad")){
			deviceInfos.platform = "ios";
		}else if(deviceInfos.osVersion.Contains("Windows Phone")) {
			deviceInfos.platform = "wp";
		}

		deviceInfos.platform = "unity";
		
		deviceInfos.processorType = SystemInfo.processorType;

        // Only the FR language maps to "fr"; every other language sends "en".
        if (Language.CurrentLanguage().ToString() != "FR")
        {
            Debug.Log("not fr");
            deviceInfos.lang = LOC_EN;
        }
        else
        {
            deviceInfos.lang = LOC_FR;
        }

		deviceInfos.notificatioEnabled = false;
		deviceInfos.token = string.Empty;

		
		SendToServer ();
	

    }

	public void RegisterSuccess(string reponse)
	{
		
		Debug.Log ("register success::"+ reponse);
		 
		// The response text becomes the token and notifications are marked on, both for the resend
		// and, through NotificationStatus, in PlayerPrefs.
		deviceInfos.token = reponse;
		deviceInfos.notificatioEnabled = true;
		
		SaveDataManager.NotificationStatus = true;
	
		SendToServer ();
	}

	public void RegisterFail(string reponse)
	{
		Debug.Log ("register fail::" + reponse);
		
		// A failure resends the same record, so the token stays empty and notifications stay off
		// unless an earlier success changed them.
		SendToServer ();
	}

	private void SendToServer ()
	{
		// WebServices.RegisterDevice reads the record from SaveDataManager, so it must be stored
		// before the call.
		SaveDataManager.DeviceInfos = deviceInfos;
		WebServices.Instance.RegisterDevice ();
	}

	void Update () {

	}
}
