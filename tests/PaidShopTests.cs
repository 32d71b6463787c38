using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The paid shop. The store is initialized once (static): after a sign-in reloads the menu, its answers go to
// the first IAPManager, so purchases are checked in the log and the PlayerPrefs.
public class PaidShopTests
{
    [Fact]
    public void PaidCardsAskForSignInAndGoUnpaidCoinCardsPayInCoinsAndAds()
    {
        Play.Start("Coins", "1500");

        // Without a sign-in, the paid cards 0 and 2 refuse.
        Play.Do("wait 0.1", "click Pay0", "click Pay2");
        Assert.Contains("Login required!", Play.Find<Text>("Thanks0").text);
        Assert.Contains("Login required!", Play.Find<Text>("Thanks2").text);

        Play.Do("click Pay1");
        // Card 1 costs coins: 1500 - 1000 = 500, and the multiplier becomes 1.1.
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1.1f, PlayerPrefs.GetFloat("CoinMultiplier"));
        Assert.Equal("x1.1", Play.Find<Text>("Header1").text);

        // Card 5 pays out after the ad: 500 + 200 = 700, shown once the menu text refreshes.
        Play.Do("click Pay5", "wait 0.1");
        Assert.Equal(700, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("700", Play.Find<Text>("Coins").text);

        Assert.Contains("OpenURL: https://tinyurl.com/ya6x23vd", Play.Do("click Free3"));

        Play.Do("click SignIn", "wait 0.1");
        // Purchases fail unless the next one was approved. The premium and coins stay unchanged.
        var log = Play.Do("click Pay0", "click Pay4");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'buy_premium', PurchaseFailureReason: PaymentDeclined", log);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'buy_10000c', PurchaseFailureReason: PaymentDeclined", log);
        Assert.Equal(0, PlayerPrefs.GetInt("premiumStatus"));
        Assert.Equal(700, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void APurchaseNeedsTheCloud()
    {
        Play.Start();
        Play.Do("click SignIn", "wait 0.1");
        // Signed in, but the cloud is off, so the card reports a cloud error.
        CloudSave.DisableCloud();

        Play.Do("click Pay2");

        Assert.Contains("Cloud Error!", Play.Find<Text>("Thanks2").text);
    }

    [Fact]
    public void AnApprovedPremiumPurchaseGivesPremiumAndItsShips()
    {
        Play.Start();
        Play.Do("click SignIn", "wait 0.1");

        // The approval covers the next purchase only.
        UnityPurchasing.ApproveNextPurchase();
        // the answer goes to the first IAPManager, whose destroyed cards throw after the premium is written
        Record.Exception(() => Play.Do("click Pay0"));

        // The same premium value reaches both the prefs and the cloud save.
        Assert.Equal(41253, PlayerPrefs.GetInt("premiumStatus"));
        Assert.Equal(41253, CloudSave.Premium);
        Assert.Equal(1, PlayerPrefs.GetInt("Ship1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Ship2"));
        Assert.True(CloudSave.Ships[2]);
    }
}
