/*
 * Builds six purchase cards under shopContents and gives each its mode index 0 to 5, along with
 * the IAPManager found on the GameController-tagged object. The card array is static so the static
 * LoadPrices can reach it.
 */
using UnityEngine.UI;
using UnityEngine;

public class PaidShop : MonoBehaviour
{

    IAPManager IAPManager;

    public GameObject shopCardPrefab;
    static PaidShopCard[] shopCards;
    public Transform shopContents;

    // Use this for initialization
    void Start()
    {
        IAPManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<IAPManager>();
        shopCards = new PaidShopCard[6];

        for (int i = 0; i < 6; i++)
        {
            GameObject newshopCard = Instantiate(shopCardPrefab, shopContents);
            shopCards[i] = newshopCard.GetComponent<PaidShopCard>();
            shopCards[i].SetMode(i);
            shopCards[i].iapManager = IAPManager;
        }
    }

    public static void LoadPrices()
    {
        // Needs Start to have filled shopCards first. It replaces the "..." placeholders on cards
        // 2 to 4 with the localized prices of store products 6, 7 and 8.
        shopCards[2].buy.GetComponentInChildren<Text>().text = global::IAPManager.m_StoreController.products.all[6].metadata.localizedPriceString;
        shopCards[3].buy.GetComponentInChildren<Text>().text = global::IAPManager.m_StoreController.products.all[7].metadata.localizedPriceString;
        shopCards[4].buy.GetComponentInChildren<Text>().text = global::IAPManager.m_StoreController.products.all[8].metadata.localizedPriceString;
    }

}
