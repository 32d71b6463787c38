using UnityEngine;

using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine.UI;
using GooglePlayGames.BasicApi;
#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public class GoogleSignIn : MonoBehaviour
{
	private Button gBtn;
	private Image gImg;

	public Sprite[] sprites;

	public GameObject loadingScreen;
	public Text displayTxt;

	void Start ()
	{
		gBtn = GetComponent<Button>();
		gImg = GetComponent<Image>();
		loadingScreen.SetActive(false);
		if (Social.localUser.authenticated)
		{
			SetSignedInGetUp();
		}
		else
		{
			SetSignedOutGetUp();
		}
	}

	void SetSignedInGetUp()
	{
		gImg.sprite = sprites[0];
		var spriteState = new SpriteState();
		spriteState.pressedSprite = sprites[1];
		spriteState.disabledSprite = sprites[1];
		gBtn.spriteState = spriteState;
		gBtn.onClick.AddListener(SignOut);
	}

	void SetSignedOutGetUp()
	{
		gImg.sprite = sprites[2];
		var spriteState = new SpriteState();
		spriteState.pressedSprite = sprites[3];
		spriteState.disabledSprite = sprites[3];
		gBtn.spriteState = spriteState;
		gBtn.onClick.AddListener(SignIn);
	}

	void SignOut()
	{
		PlayGamesPlatform.Instance.SignOut();
		gBtn.onClick.RemoveAllListeners();
		SetSignedOutGetUp();
		CloudSave.DisableCloud();
		PlayerPrefs.SetString("LoggedIn", "0");
	}

	void SignIn()
	{
		loadingScreen.SetActive(true);
		displayTxt.text = "Logging in...";
		gBtn.interactable = false;
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();

		Social.localUser.Authenticate((bool success) =>
		{
			if (success)
			{
				gBtn.onClick.RemoveAllListeners();
				SetSignedInGetUp();
				gBtn.interactable = true;

				displayTxt.text = "Restoring Data from cloud...";
				PlayerPrefs.SetString("LoggedIn", "1");
				CloudSave.StartCloud();
				loadingScreen.SetActive(false);
			}
			else
			{
				gBtn.interactable = true;
				CloudSave.DisableCloud();
				PlayerPrefs.SetString("LoggedIn", "0");
				displayTxt.text = "<color=red>Login Failed!\n\n<size=20>Please login from SETTINGS to prevent data loss\nCheck your connection and try again</size></color>";
				Invoke("DisableLS", 2.5f);
			}
		});
	}

	private void DisableLS()
	{
		loadingScreen.SetActive(false);
	}

	private void OnDestroy()
	{
		gBtn.onClick.RemoveAllListeners();
	}
}
