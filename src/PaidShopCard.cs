/*
 * Each card configures its own texts, extra components and button listeners from a mode index 0 to
 * 5. Modes 2 to 4 start purchases through the shared IAPManager, and mode 5 hands its button to
 * the scene's CoinAD.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PaidShopCard : MonoBehaviour
{

    public Text header;
    public Text subheader;
    public Button buy;
    public Text thanks;

    public IAPManager iapManager;

    /// <summary>
    /// 0 = premium
    /// 1 = coin multiplier
    /// 2 = 2000 coins
    /// 3 = 5000 coins
    /// 4 = 10000 coins
    /// 5 = 200 AD
    /// </summary>
    public void SetMode(int i)
    {
        // Mode 1 sets no header text here, so the prefab's header text stays.
        subheader.text = i == 0 ? "Pack" : "Coins";
        switch (i)
        {
            case 0:
                header.text = "PREMIUM";
                transform.GetChild(1).GetChild(2).gameObject.SetActive(true);
                gameObject.AddComponent<Premium>();
                thanks.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 85f);
                break;
            case 1:
                gameObject.AddComponent<CoinMultiplier>();
                break;
            case 2:
                header.text = "2000";
                buy.onClick.AddListener(() => { Purchase(2); });
                // Placeholder until PaidShop.LoadPrices writes the store price.
                buy.GetComponentInChildren<Text>().text = "...";
                break;
            case 3:
                header.text = "5000";
                buy.GetComponentInChildren<Text>().text = "...";
                //Description
                Button f = transform.GetChild(1).GetChild(8).GetComponent<Button>();
                // Mode 3 moves the buy button right and shows the hidden second button at the
                // mirrored left position, which opens a web page.
                buy.GetComponent<RectTransform>().anchoredPosition = new Vector2(79.7f, 58.6f);
                buy.onClick.AddListener(() => { Purchase(3); });
                f.gameObject.SetActive(true);
                f.GetComponent<RectTransform>().anchoredPosition = new Vector2(-79.7f, 58.6f);
                f.onClick.AddListener(Free);
                break;
            case 4:
                header.text = "10000";
                buy.onClick.AddListener(() => { Purchase(4); });
                buy.GetComponentInChildren<Text>().text = "...";
                break;
            case 5:
                header.text = "200";
                buy.GetComponentInChildren<Text>().text = "AD";
                CoinAD CoinAD = GameObject.FindGameObjectWithTag("GameController").GetComponent<CoinAD>();
                CoinAD.watch = buy;
                buy.onClick.AddListener(CoinAD.Watch);
                // Moves this card to the fourth position among its siblings in the shop layout.
                transform.SetSiblingIndex(3);
                break;
        }
    }

    private void Purchase(int i)
    {
        // Given before buying, so the IAPManager can show its result in this card's thanks text.
        iapManager.status = thanks;
        switch (i)
        {
            case 2:
                iapManager.BuyProductID(IAPManager.product_2000C);
                break;
            case 3:
                iapManager.BuyProductID(IAPManager.product_5000C);
                break;
            case 4:
                iapManager.BuyProductID(IAPManager.product_10000C);
                break;
        }
    }

    private void Free()
    {
        Application.OpenURL("https://tinyurl.com/ya6x23vd");
    }

    private void OnDestroy()
    {
        buy.onClick.RemoveAllListeners();
        // Runs for every mode, so each card's prefab needs the child(1).child(8) path, even where
        // that button stays inactive.
        transform.GetChild(1).GetChild(8).GetComponent<Button>().onClick.RemoveAllListeners();
    }
}
