/*
 * Shows the coin count in a Text. The count comes from CloudSave when the cloud is active, and
 * otherwise from the local "Coins" preference, which defaults to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinDisplay : MonoBehaviour
{
    Text display;

    void Start()
    {
        display = GetComponent<Text>();
        display.text = CloudSave.IsCloudActive ? CloudSave.Coins.ToString() : PlayerPrefs.GetInt("Coins").ToString();

    }

    public void UpdateDisplay()
    {
        display.text = CloudSave.IsCloudActive ? CloudSave.Coins.ToString() : PlayerPrefs.GetInt("Coins").ToString();
    }

    public void UpdateDisplay(string str)
    {
        display.text = str;
    }
}
