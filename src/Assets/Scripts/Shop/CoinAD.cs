/*
 * Offers a rewarded ad for coins: Watch disables the button and starts LoadAD, which polls ShowAD
 * every 0.5 s until an ad is ready or 30 real seconds pass. HandleShowResult grants 200 coins only
 * on a finished view and re-enables the button for every result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class CoinAD : MonoBehaviour
{
    #region Declarations
    public Button watch;
    private int wallet;
    public CoinDisplay coinDisplay;
    #endregion
    #region Methods
    private void Start()
    {
        Advertisement.Initialize("UNITY_ADS_GAME_ID");
    }
    public void Watch()
    {
        StartCoroutine("LoadAD");
        watch.interactable = false;
    }

    private void ShowAD()
    {
        if (Advertisement.IsReady("rewarded_coins"))
        {
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewarded_coins", options);
            CancelInvoke("ShowAD");
            // Stopping by name works because Watch started the coroutine by name; it keeps the
            // timeout from re-enabling the button mid-ad.
            StopCoroutine("LoadAD");
        }
    }

    IEnumerator LoadAD()
        {
        InvokeRepeating("ShowAD", 0f, 0.5f);
        // Three realtime waits make a 30 s timeout that timeScale does not affect.
        yield return new WaitForSecondsRealtime(10);
        yield return new WaitForSecondsRealtime(10);
        yield return new WaitForSecondsRealtime(10);
        CancelInvoke("ShowAD");
        watch.interactable = true;
        Debug.LogWarning("Request timed out");
        }

    private void HandleShowResult(ShowResult result)
    {
        switch (result) 
        {
            case ShowResult.Finished:
                CloudSave.AddCoins(200);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 200);
                coinDisplay.UpdateDisplay();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;       
        }
        watch.interactable = true;
    }
    #endregion
}
