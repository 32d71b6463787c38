/*
 * Sets up the premium card. The card shows Owned when the stored premium status matches the
 * expected code. Otherwise the buy button is wired to IAPManager.BuyPremium and shows the store's
 * localized price. LoadPrices is static and works through the most recently awakened instance.
 */
using UnityEngine.UI;
using UnityEngine;

//paid shop card 0: the premium pack
public class Premium : MonoBehaviour
{
    static Premium instance;
    PaidShopCard card;

    void Awake()
    {
        instance = this;
        card = GetComponent<PaidShopCard>();
    }

    void Start()
    {
        card.iapManager.premiumCard = this;
        SetupDisplay();
    }

    public static void LoadPrices()
    {
        // Skips the update when there is no card or the card is already owned, with its button
        // disabled.
        if (instance == null || !instance.card.buy.interactable)
            return;
        instance.card.buy.GetComponentInChildren<Text>().text = IAPManager.m_StoreController.products.WithID(IAPManager.product_Premium).metadata.localizedPriceString;
    }

    public void SetupDisplay()
    {
        // Clears old listeners so that repeated calls don't stack purchase handlers.
        card.buy.onClick.RemoveAllListeners();
        if (CloudSave.IsCloudActive ? CloudSave.Premium == 41253 : PlayerPrefs.GetInt("premiumStatus") == 41253)
        {
            card.buy.interactable = false;
            card.buy.GetComponentInChildren<Text>().text = "Owned";
        }
        else
        {
            card.buy.onClick.AddListener(() => { card.iapManager.status = card.thanks; card.iapManager.BuyPremium(IAPManager.product_Premium); });
            if (IAPManager.m_StoreController != null)
                LoadPrices();
        }
    }
}
