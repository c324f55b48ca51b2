/*
 * Sends device, score and login requests to the configured server and reads the ranking. Every URL
 * is serverUrl, which InitWebServices loads from ConfigReader.config, plus a relative path, so a
 * base ending in a slash and "score" yields base/score. Requests run as coroutines on the single
 * WebServices component found through Instance. Failed posts are queued by URL in PlayerPrefs and
 * replayed one at a time through handleErrorList after a later success, while score and connect
 * results reach the UI through LANROREX_UIEvents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using MiniJSON;
using UnityEngine;

public delegate void ButtonHandler(object sender);

/// <summary>
/// Pairs a form with its full target URL for Send and the SendScore coroutine.
/// </summary>
public class Post {
	public WWWForm form;
	public string url;
}

public class WebServices : MonoBehaviour
{

	public const string deviceUrl = "device/register";
	public const string highScoreUrl = "score";
	public const string connectUrl = "connect";
	public const string rankingUrl = "ranking";

	public static string serverUrl;
	private static Dictionary<string, int> _circuitIds;
	private static string errorListKey = "errorListKey";
	public static string targetRanking = string.Empty;

	static WebServices instance;
    public static WebServices Instance
    {
        get
        {
            if (!instance)
            {
                // The lookup runs only while nothing is cached; if no component exists, the error
                // is logged and null is returned.
                instance = FindObjectOfType(typeof(WebServices)) as WebServices;
                if (!instance)
                    Debug.LogError("There needs to be one active WebServices script on a GameObject in your scene.");
            }
            
            return instance;
        }
    }

	void OnEnable ()
	{
		DontDestroyOnLoad(transform.gameObject);
	}
    public void InitWebServices () {
			serverUrl = ConfigReader.config["serverUrl"] as string;
			Debug.Log("serverul::"+serverUrl);
        }

    public void Post(Post post)
    {
		Debug.Log("post");
		StartCoroutine(Send(post));
    }


	IEnumerator Send(Post post)
	{
		Debug.Log ("send");

		// Because a form is given, WWW issues a POST, and the coroutine resumes once the request
		// is done.
		WWW webPost = new WWW(post.url, post.form);
		Debug.Log("webUrl " + post.url);
		Debug.Log("webPost " + webPost);
		yield return webPost;
		Debug.Log("after webPost ");
		// A failure queues the URL for a retry, and a success replays at most one queued URL.
		if (webPost.error != null) {
			Debug.Log("addError " + webPost.error);
			addError (webPost.url);
			
		} else {
			Debug.Log("webPost ok ");
			Debug.Log("handleErrorList ");
			handleErrorList ();
		}
	}

    IEnumerator SendScore(Post post)
    {
        WWW webPost = new WWW(post.url, post.form);
        yield return webPost;
		PopupMessage message = new PopupMessage("Connexion indisponible","Merci de réessayer plus tard.");
        bool success = false;
        if (webPost.error != null){
            
            Debug.Log("sendscore error::"+webPost.error);
            addError(webPost.url);
            success = false;
		
           
        } else {
            Debug.Log("sendscore ::"+webPost.text);
			Debug.Log(Json.Deserialize(webPost.text) as Dictionary<string,object>);
			// The reply is a JSON object whose success field equals 1 on acceptance; otherwise its
			// message field replaces the popup text.
			var result = Json.Deserialize(webPost.text) as Dictionary<string,object>;
			Debug.Log(result["success"]);
            if(System.Convert.ToInt32(result["success"]) == 1){
				Debug.Log("ok");
                success = true;
				GetGeneralRanking(LANROREX_DataStatic.GetPlayerInfos().sMail);
            }else{
                success = false;
				message.sPopupMessageTitle = "Erreur de mail";
				message.sPopupMessageContent = (string)result["message"];
            }
            
            // Any parsed reply counts as reaching the server, even one whose success is not 1, and
            // replays one queued URL.
            handleErrorList();
         }
         //if not ok -> deconnexion                                                                                        
         if(!success){
           LANROREX_DataStatic.ResetPlayerMail(); 
         }

		
        // Connect and score share this coroutine, so the URL decides which UI event receives the
        // result.
        if (post.url == serverUrl + connectUrl) {
            LANROREX_UIEvents.evtMenuConnectAnswer.Invoke(success, message);
        }
        else {
            LANROREX_UIEvents.evtMenuSendScoreAnswer.Invoke(success, message);
        }
    }

	IEnumerator Get(string url, string action){

		WWW webPost = new WWW(url);
		yield return webPost;
        Debug.Log("get::"+url);
		if (webPost.error != null) {
			Debug.Log("There was an error getting: " + webPost.error + " url:"+url);
			switch(action){
			case rankingUrl:
				// When offline, the last ranking stored under rankingjson is shown instead; with
				// nothing cached, the UI gets a failure popup.
				if(PlayerPrefs.HasKey("rankingjson")){
					SaveDataManager.FillRanking(Json.Deserialize(PlayerPrefs.GetString("rankingjson")) as List<object>);
					LANROREX_UIEvents.evtMenuShowScoresAnswer.Invoke(true, null);
				}else{
					LANROREX_UIEvents.evtMenuShowScoresAnswer.Invoke(false, new PopupMessage("Connexion indisponible","Merci de réessayer plus tard."));
				}
				break;
			}
		} else {
			Debug.Log("get success: " + webPost.text);
			
			// Only ranking requests are handled; any other action ends the coroutine without using
			// the reply.
			switch(action){
				case rankingUrl:
					break;
				default:
					yield break;
			}
			SaveDataManager.FillRanking(Json.Deserialize(webPost.text) as List<object>);
			PlayerPrefs.SetString("rankingjson", webPost.text);
			LANROREX_UIEvents.evtMenuShowScoresAnswer.Invoke(true, null);
		}
	}

	public void addError (string url){
		String[] errors;
		// The queue is deduplicated: adding a URL already present returns early, otherwise it is
		// appended, so [a] plus b becomes [a, b].
		if (PlayerPrefs.HasKey (errorListKey)) {
			String[] tmpErrors =PlayerPrefsX.GetStringArray (errorListKey);
			for (int i = 0; i < tmpErrors.Length; i++) {
				if (tmpErrors [i] == url)
					return;
			}
			errors = new String[tmpErrors.Length + 1];
			for (int i = 0; i < tmpErrors.Length; i++) {
				errors [i] = tmpErrors [i];
			}
		} else {
			errors = new String[1];
		}

		errors [errors.Length - 1] = url;
		PlayerPrefsX.SetStringArray (errorListKey, errors);
		PlayerPrefs.Save ();
				
	}

	public void handleErrorList(){
        Debug.Log("handleErrorList");
		if (PlayerPrefs.HasKey (errorListKey)) {
            Debug.Log("errorListKey found");
			String[] errors = PlayerPrefsX.GetStringArray(errorListKey);
				
			// The queue is first in, first out: the first URL is removed and the rest shift down,
			// so [device, score] leaves [score], and a one-element list deletes the key.
			string url = errors[0];
				
			if (errors.Length > 1) {
				string[] newErrors = new String[errors.Length - 1];
				for (int i = 0; i < newErrors.Length; i++) {
					newErrors[i] = errors[i+1];
				}
				PlayerPrefsX.SetStringArray(errorListKey, newErrors);
			}else{
				PlayerPrefs.DeleteKey(errorListKey);
			}
			PlayerPrefs.Save ();
            Debug.Log("errorListKey found:"+url);
			// Only a device registration is resent, and its own success replays the next queued
			// URL; a score URL or any other is dropped after logging.
			if(url == serverUrl + deviceUrl){
                Debug.Log("refaire l'appel device");
				RegisterDevice();
			}else if(url == serverUrl + highScoreUrl){
                Debug.Log("refaire l'appel score");
			}
		}
	}


	public void RegisterDevice()
	{
		
		// Needs SaveDataManager.DeviceInfos to be set, as RegisterDevice.SendToServer does; a null
		// record makes the field reads throw.
		DeviceInfos infos = SaveDataManager.DeviceInfos;
		WWWForm informations = new WWWForm ();
		informations.AddField("platform",infos.platform);
		informations.AddField("udid",infos.udid);
		informations.AddField("os_version",infos.osVersion);
		informations.AddField("processor_type",infos.processorType);
		informations.AddField("lang",infos.lang);
		informations.AddField("token",infos.token);
		
		if(infos.notificatioEnabled){
			informations.AddField("notification_enabled","1");
		}else{
			informations.AddField("notification_enabled","0");
		}
		
		informations.AddField ("app_version", infos.appVersion);
		
		Post post = new Post ();
		post.form = informations;
		post.url = serverUrl + deviceUrl;
		Post (post);
	}

    public void SendScore(int score, string mail)
    {
        Dictionary<string ,object> jsonsend = new Dictionary<string, object>();
        jsonsend.Add("score",score);
        jsonsend.Add("mail",mail);
        
        string json = Json.Serialize(jsonsend);
        
        Debug.Log(json);
        
        WWWForm scoreForm = new WWWForm();
        // Score and mail are sent as JSON encrypted with the constant key and IV, as Base64 in the
        // endGame field.
        string newjson = RijndaelManaged_Example.RijndaelExample.Encrypt(json);
        
        
        scoreForm.AddField("endGame",newjson);
        Debug.Log(newjson);
        
        Post post = new Post ();
        post.form = scoreForm;
        post.url = serverUrl + highScoreUrl;
        StartCoroutine(SendScore(post));
    }

    public void Connect(string mail)
    {
        WWWForm connect = new WWWForm();
        connect.AddField("mail",mail);
        Post post = new Post ();
        post.form = connect;
        post.url = serverUrl + connectUrl;
        StartCoroutine(SendScore(post));
    }

	public void GetGeneralRanking(string mail){
        // With a mail, the player's address is appended as a further path segment; an empty mail
        // leaves the base ranking path.
        string url = serverUrl + "ranking/1/50";
        
        if (mail.Length > 0)
        {
            url = url + "/" + mail;
        }
		StartCoroutine (Get (url, rankingUrl));
	}

}
