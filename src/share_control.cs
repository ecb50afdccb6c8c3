/*
 * Fetches a remote on/off setting on a background thread and uses it to show or hide the Android
 * progress button. Start runs Check on a new thread, which posts fixed app parameters to the
 * server and parses the reply. The ShareOnOff coroutine polls the shared static result once a
 * second and acts as soon as Check sets it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;
using HttpClient;
using System.Threading;

public class share_control : MonoBehaviour {
	/// <summary>
	/// Written by the background thread and read by the coroutine; it stays null unless a reply
	/// with resultCode 0 arrives.
	/// </summary>
	static private Dictionary<string, string> result;

	public GameObject _androidGameProgressButton;
	public GameObject _iosGameProgressButton;

	void Start() {
		new Thread(Check).Start();
		StartCoroutine (ShareOnOff ());
	}

	IEnumerator ShareOnOff() {
		while (result == null) {
			Debug.Log ("dev:wait");
			yield return new WaitForSeconds (1);
		}
		// Only the exact text "ON" shows the button.
		string shareOnOff = result ["key1"];
		if (shareOnOff == "ON") {
			_androidGameProgressButton.SetActive(true);
		} else {
			_androidGameProgressButton.SetActive(false);
		}
	}

	static private void Check () {
		string appName = "monsterwife_share";
		string language = "chinese";
		HttpClients httpClient = new HttpClients();
		Dictionary<string, string> param = new Dictionary<string, string>();
		param.Add("appName",appName);
		param.Add("platform","android");
		param.Add("language",language);
		param.Add("channel","offical");
		ResultResponse httpResponse = httpClient.OpenPostUrl(TestServer, null, param);
		string responseText = httpResponse.GetContent("utf-8");
		Dictionary<string, string> targetDic = httpClient.JsonToDict(responseText);
		int resultCode = Int32.Parse(targetDic["resultCode"]);
		if (resultCode == 0) {
			result = targetDic;
		}
	}

	/// <summary>
	/// The SHARE_SERVER environment variable overrides the built-in endpoint.
	/// </summary>
	static string TestServer = Environment.GetEnvironmentVariable("SHARE_SERVER") ?? "http://203.0.113.10:8080/samplestudio/sample/cross";
}
