/*
 * Pauses the game while a power-up panel is shown and grants three of the chosen power-up in one
 * of three ways: free for premium or demo play, for 250 coins, or after a finished rewarded ad.
 * SelectPowerUp records the choice and stops the countdown bar that Update otherwise grows until
 * it closes the panel. WatchAD starts LoadAD, which raises loadingAd so Update polls ShowAD every
 * frame until an ad is ready or 30 real seconds pass. GetPowerUp and Close both restore time and
 * hide the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PowerUpAD : MonoBehaviour {

	public Button pauseButton;
	PlayerController player;
	/// <summary>
	/// loadingAd makes Update poll ShowAD each frame; notWatchingAD gates the countdown bar.
	/// </summary>
	bool loadingAd = false, notWatchingAD = true;
	float time;
	public Text status, subHead;
	public Button watchAD;
	public Image bar;
	float timer, timerSpeed;
	int powerInt;
	bool premium;
	int wallet;

	void Start(){
		// The fixed value 41253 under premiumStatus, or an enabled DemoLevel, makes selection free
		// and stops the countdown; MaxLevel 0 also stops it but leaves choices paid.
		if (PlayerPrefs.GetInt ("premiumStatus") == 41253 || GameObject.FindGameObjectWithTag ("SpawnManager").GetComponent<DemoLevel> ().enabled) {
			premium = true;
			timerSpeed = 0;
			subHead.text = "Choose a 3x PowerUp!";
		} else if (PlayerPrefs.GetInt ("MaxLevel") == 0) {
			timerSpeed = 0;
		} else {
			premium = false;
			timerSpeed = 175;
		}
		Time.timeScale = 0f;
		Advertisement.Initialize ("GAME_ID_PLACEHOLDER");
		bar.GetComponent<RectTransform> ().sizeDelta = new Vector2(0,30);
		wallet = CloudSave.IsCloudActive ? CloudSave.Coins : PlayerPrefs.GetInt ("Coins", 0);
	}
		
	public void Close(){
		gameObject.SetActive (false);
		pauseButton.interactable = true;
		Time.timeScale = 1f;
	}

	void OnEnable(){
		timer = 0;
		notWatchingAD = true;
		bar.GetComponent<RectTransform> ().sizeDelta = new Vector2(0,30);
		wallet = CloudSave.IsCloudActive ? CloudSave.Coins : PlayerPrefs.GetInt ("Coins", 0);
		if (!premium)
			status.text = "You have " + wallet + "C";
	}

	void Update () {
		pauseButton.interactable = false;
		if (loadingAd)
			ShowAD ();
		if (notWatchingAD) {
			// Grows per frame, not per second: at speed 175 each frame adds 3.5, so the bar
			// reaches 1000 and closes the panel after about 286 frames.
			timer += timerSpeed / 50f;
			bar.GetComponent<RectTransform> ().sizeDelta = new Vector2 (timer, 30);
			if (timer >= 1000f)
				Close ();
		}
	}

	public void SelectPowerUp(int i){
		powerInt = i;
		if (premium)
			GetPowerUp (i);
		notWatchingAD = false;
	}

	public void WatchAD(){
		StartCoroutine ("LoadAD");
		watchAD.interactable = false;
	}

	public void Pay(){
		if (wallet >= 250) {
			GetPowerUp (powerInt);
			CloudSave.AddCoins (-250);
			PlayerPrefs.SetInt ("Coins",PlayerPrefs.GetInt ("Coins") - 250);
		} else {
			status.text = "<color=red> You only have " + wallet + "C! </color>";
		}
	}
		
	public void GetPowerUp(int i){
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		if (!player.HasInfinityAmmo()) {
			player.pwrUpAmt [i] += 3;
			player.pwrUpText [i].text = player.pwrUpAmt [i].ToString();
		}
		Time.timeScale = 1f;
		gameObject.SetActive (false);
		pauseButton.interactable = true;
	}

	void ShowAD(){
		if (Advertisement.IsReady("rewarded_weapons")) {
			ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewarded_weapons", options);
			loadingAd = false;
			StopCoroutine ("LoadAD");
		}
	}

	IEnumerator LoadAD(){
		status.text = "loading ad...";
		loadingAd = true;
		// Realtime waits are needed because Time.timeScale is 0 here and scaled waits would never
		// finish.
		yield return new WaitForSecondsRealtime (10);
		status.text = "<color=yellow>loading ad...</color>";
		yield return new WaitForSecondsRealtime (10);
		status.text = "<color=orange>loading ad...</color>";
		yield return new WaitForSecondsRealtime (10);
		loadingAd = false;
		Debug.Log ("Request timed out");
		status.text = "<color=red>Request timed out</color>";
		watchAD.interactable = true;
	}

	void HandleShowResult(ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			GetPowerUp (powerInt);
			status.text = string.Empty;
			break;
		case ShowResult.Skipped:
			status.text = "<color=red>Ad was skipped</color>";
			// A skip restarts the countdown; a failure leaves it stopped until another choice or
			// ad.
			notWatchingAD = true;
			break;
		case ShowResult.Failed:
			status.text = "<color=red>AD Servive unavailable</color>";
			break;
		}
		watchAD.interactable = true;
	}
}
