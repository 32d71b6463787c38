/*
 * Tests buying ship 3 with coins. The first Buy3 tap only asks for confirmation, a second tap
 * inside the confirmation window pays 3000 coins and sets Ship3, and a further tap on the owned
 * ship equips it as PrimaryShip.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The ship shop: ships 3-5 are bought with coins, a tap to ask and a second one to buy; bought ships are equipped.
public class ShopTests
{
    [Fact]
    public void BuyingShip3TakesTwoTapsAndItCanThenBeEquipped()
    {
        Play.Start("Coins", "3500");

        Play.Do("wait 0.1", "click Buy3");
        Assert.Equal("Press again to confirm purchase", Play.Find<Text>("Confirm3").text);
        Assert.Equal(3500, PlayerPrefs.GetInt("Coins"));

        Play.Do("click Buy3");
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Ship3"));
        Assert.Equal("Ready", Play.Find<Text>("Price3").text);
        Assert.Equal("500", Play.Find<Text>("Coins").text);

        Play.Do("click Buy3");
        Assert.Equal(3, PlayerPrefs.GetInt("PrimaryShip"));
        Assert.Equal("Equiped", Play.Find<Text>("Equipped3").text);
        // Equipping ship 3 removes the equipped marker from ship 0.
        Assert.Null(GameObject.Find("Equipped0"));
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        // 2999 is one coin short of the price.
        Play.Start("Coins", "2999");

        Play.Do("wait 0.1", "click Buy3", "click Buy3");

        Assert.StartsWith("<color=red>", Play.Find<Text>("Confirm3").text);
        Assert.Equal(2999, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("Ship3"));
    }

    [Fact]
    public void AConfirmationLapsesAfterTwoSeconds()
    {
        Play.Start("Coins", "3000");

        // The 2.5-second wait outlasts the confirmation, so the second tap only asks again.
        Play.Do("wait 0.1", "click Buy3", "wait 2.5", "click Buy3");
        Assert.Equal("Press again to confirm purchase", Play.Find<Text>("Confirm3").text);
        Assert.Equal(0, PlayerPrefs.GetInt("Ship3"));

        Play.Do("click Buy3");
        // Exactly 3000 coins are enough and leave 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Ship3"));
    }
}
