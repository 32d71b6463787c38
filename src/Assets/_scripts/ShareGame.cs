/*
 * Opens the Android share sheet from a UI action. Share sets a RateMe preference and hides object
 * a. It then starts the ShareScreenshot coroutine unless a share is already running. The coroutine
 * waits one second, then builds an ACTION_SEND intent through the Java bridge and launches it in a
 * chooser. Below API level 26 it shares a PNG from persistentDataPath as a file URI with fixed
 * text; otherwise it shares subject, ShareMessage and url as plain text. In the editor getSDKInt
 * returns -1 and no intent is sent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShareGame : MonoBehaviour
{
	public string subject;
	public string ShareMessage;
	public string url;

	/// <summary>
	/// Stays true for the coroutine's whole run, so repeated taps start only one share.
	/// </summary>
	private bool isProcessing;

	public Text text;

	public GameObject a;

	void Start(){
		// Shows the API level, or -1 in the editor.
		text.text = getSDKInt ().ToString ();
	}

	public void ShareScreenshotWithText()
	{
		Share ();
	}


	public void Share()
	{
		PlayerPrefs.SetInt ("RateMe", 2);
		a.SetActive (false);
		if (!isProcessing)
			StartCoroutine (ShareScreenshot());
	}

	public IEnumerator ShareScreenshot()
	{
		isProcessing = true;
		// Delay before the intent is built; isProcessing stays true meanwhile.
		yield return new WaitForSeconds (1f);

		if (!Application.isEditor) {
			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			if (getSDKInt () < 26) {
				AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
				// The image is read from persistentDataPath/png/cs.png; this method only points
				// the intent at it and does not write it.
				string destination = Application.persistentDataPath + "/" + "png" + "/" + "cs.png";
				intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
				AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://" + destination);
				intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);
				intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), "Download from https://play.google.com/store/apps/details?id=com.example.cosmicstrike");
				intentObject.Call<AndroidJavaObject> ("setType", "image/png");

				AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
				AndroidJavaObject intentChooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, "Share Via");
				currentActivity.Call ("startActivity", intentChooser);
			} else {
				intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
				intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
				intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), subject);
				intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TITLE"), ShareMessage);
				intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), url);
			
				AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
				AndroidJavaObject intentChooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, "Share Via");
				currentActivity.Call ("startActivity", intentChooser);
			}
		}
		// Reset once startActivity returns, not when the user finishes sharing.
		isProcessing = false;
	}

	/// <summary>
	/// Reads Build.VERSION.SDK_INT; the using block disposes the Java class handle.
	/// </summary>
	private static int getSDKInt(){
		if (!Application.isEditor) {
			using (var version = new AndroidJavaClass ("android.os.Build$VERSION")) {
				return version.GetStatic<int> ("SDK_INT");
			}
		} else {
			return -1;
		}
	}
}
