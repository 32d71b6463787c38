using UnityEngine;

using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine.UI;
using GooglePlayGames.BasicApi;
#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public class GoogleService : MonoBehaviour
{
	private bool connectedToPlayService = false;

	public GameObject RateMe, ShareMe;
	public GameObject loadingScreen;

	public Text displayTxt;

	void Start()
	{
		if (GameObject.FindGameObjectWithTag("Music").GetComponent<Music>().firstOpening)
		{
			displayTxt.text = "Logging in...";
			loadingScreen.SetActive(true);
			if (PlayerPrefs.GetString("LoggedIn", "0")== "1")
			{
				SignIn();
			}
			else
			{
				displayTxt.text = "<color=red>Login Failed!\n\n<size=20>Please login from SETTINGS to prevent data loss\nCheck your connection and try again</size></color>";
				PlayerPrefs.SetString("LoggedIn", "0");
				Invoke("DLS", 2.5f);
			}
			GameObject.FindGameObjectWithTag("Music").GetComponent<Music>().firstOpening = false;
		}

		switch (PlayerPrefs.GetInt("RateMe"))
		{
			case 0:
				if (Random.value < 0.5) RateMe.SetActive(true); else ShareMe.SetActive(true);
				break;
			case 1:
				RateMe.SetActive(false);
				ShareMe.SetActive(true);
				break;
			case 2:
				ShareMe.SetActive(false);
				RateMe.SetActive(true);
				break;
			case 3:
				RateMe.SetActive(false);
				ShareMe.SetActive(false);
				break;
		}
	}

	public void Rate()
	{
		Application.OpenURL("market://details?id=com.norlalio.cosmicstrike");
		RateMe.SetActive(false);

		int RateMeTemp = PlayerPrefs.GetInt("RateMe");
		if (RateMeTemp <= 0)
		{
			PlayerPrefs.SetInt("RateMe", 1);
		}
		else if (RateMeTemp == 2)
		{
			PlayerPrefs.SetInt("RateMe", 3);
		}
	}

	public void Share()
	{
		Application.OpenURL("market://details?id=com.norlalio.cosmicstrike");
		ShareMe.SetActive(false);

		int RateMeTemp = PlayerPrefs.GetInt("RateMe");
		if (RateMeTemp <= 0)
		{
			PlayerPrefs.SetInt("RateMe", 2);
		} else if(RateMeTemp == 1)
		{
			PlayerPrefs.SetInt("RateMe",3);
		}
	}

	private void SignIn()
	{
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();

		loadingScreen.SetActive(true);

		Social.localUser.Authenticate((bool success) =>
		{
			if (success)
			{
				displayTxt.text = "Restoring Data from cloud...";
				PlayerPrefs.SetString("LoggedIn", "1");
				CloudSave.StartCloud();
			}
			else
			{
				displayTxt.text = "<color=red>Login Failed!\n\n<size=20>Please login from SETTINGS to prevent data loss\nCheck your connection and try again</size></color>";
				PlayerPrefs.SetString("LoggedIn", "0");
				Invoke("DLS", 2.5f);
				CloudSave.DisableCloud();
			}
		});
	}

	public void ChangeAccount()
	{
		if (Social.localUser.authenticated)
		{
			PlayGamesPlatform.Instance.SignOut();
			SignIn();
		}
		else
		{
			SignIn();
		}
	}

	public void Achivement()
	{
		if (Social.localUser.authenticated)
			Social.ShowAchievementsUI();
		else
			SignIn();
	}

	public void Leaderboard()
	{
		if (Social.localUser.authenticated)
			Social.ShowLeaderboardUI();
		else
			SignIn();
	}

    private void DLS()
    {
        loadingScreen.SetActive(false);
    }
}
