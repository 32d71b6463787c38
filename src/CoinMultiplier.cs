/*
 * Shows the current coin multiplier and the price of the next step on the paid shop card, and on a
 * Buy click spends coins to raise the multiplier by 0.1. It registers itself with the IAPManager
 * on the GameController-tagged object. Values are read from the cloud save while it is active,
 * otherwise from PlayerPrefs.
 */
using UnityEngine.UI;
using UnityEngine;

//paid shop card 1: buys +0.1 coin multiplier with coins
public class CoinMultiplier : MonoBehaviour
{
    PaidShopCard card;
    IAPManager iapManager;
    float multiplier;
    int price;

    void Start()
    {
        card = GetComponent<PaidShopCard>();
        iapManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<IAPManager>();
        iapManager.coinMultiplier = this;
        card.buy.onClick.AddListener(Buy);
        SetPrice();
    }

    public void SetPrice()
    {
        multiplier = CloudSave.IsCloudActive ? CloudSave.CoinMultiplier : PlayerPrefs.GetFloat("CoinMultiplier", 1f);
        // At a multiplier of 1.3, the next step costs 1300.
        price = Mathf.RoundToInt(multiplier * 1000); //price of the next +0.1
        card.header.text = "x" + multiplier.ToString("0.0");
        card.buy.GetComponentInChildren<Text>().text = price.ToString();
    }

    void Buy()
    {
        if ((CloudSave.IsCloudActive ? CloudSave.Coins : PlayerPrefs.GetInt("Coins", 0)) >= price)
        {
            // Both the cloud and the local coin counts are lowered, whichever one was checked.
            CloudSave.AddCoins(-price);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - price);
            // Rounding to one decimal stops float error from building up, so 1.2 + 0.1 stays 1.3.
            multiplier = Mathf.Round((multiplier + 0.1f) * 10) / 10f;
            CloudSave.SetCoinMultiplier(multiplier);
            PlayerPrefs.SetFloat("CoinMultiplier", multiplier);
            card.thanks.text = "Good Luck Have Fun!";
            // The coin display is refreshed before SetPrice shows the new price.
            iapManager.coinDisplay.UpdateDisplay();
            SetPrice();
        }
        else
        {
            card.thanks.text = "<color=red>Not enough coins!</color>";
        }
    }
}
