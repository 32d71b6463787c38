/*
 * Tests the power-up offer that opens when level 1 starts. While it is open, Time.timeScale is 0
 * and Pause is not interactable. Ammo reads a player's power-up label and Open checks whether the
 * offer panel exists. Each scenario restarts with Play.Start, so earlier choices do not carry
 * over, and ad outcomes are set through Advertisement.showResult and Advertisement.loading before
 * WatchAD is clicked.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The starting power-up offer (PowerUpAD): shown when a level starts, with the game stopped behind it.
public class OfferTests
{
    /// <summary>
    /// The index picks the power-up slot; its label shows the ammo count as text, "0" until one is
    /// granted.
    /// </summary>
    static string Ammo(int power)
    {
        return Play.Find<PlayerController>("Player").pwrUpText[power].text;
    }

    static bool Open()
    {
        return GameObject.Find("PowerUpAD") != null;
    }

    [Fact]
    public void ThreePowerUpsForCoinsOrAnAdAndTheTimerClosesTheOffer()
    {
        Play.Start("Coins", "300", "MaxLevel", "1");
        Play.Do("click Level1", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("You have 300C", Play.Find<Text>("Status").text);
        Assert.False(Play.Find<Button>("Pause").interactable);

        // Paying takes 250 coins (300 down to 50), grants three uses, closes the offer and resumes
        // the game.
        Play.Do("click PowerUp1", "click Pay");
        Assert.Equal("3", Ammo(1));
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.False(Open());
        Assert.Equal(1, Time.timeScale);

        Play.Start("MaxLevel", "1");
        Play.Do("click Level1", "wait 0.1");
        // A skipped ad grants nothing and keeps the offer open, so the next WatchAD with a
        // finished result still grants three.
        Advertisement.showResult = ShowResult.Skipped;
        Play.Do("click PowerUp0", "click WatchAD");
        Assert.Equal("<color=red>Ad was skipped</color>", Play.Find<Text>("Status").text);
        Assert.Equal("0", Ammo(0));
        Advertisement.showResult = ShowResult.Finished;
        Play.Do("click WatchAD");
        Assert.Equal("3", Ammo(0));
        Assert.False(Open());

        Play.Start("MaxLevel", "1");
        Play.Do("click Level1", "wait 0.1");
        Advertisement.loading = true;
        // While loading stays true the request times out, and WatchAD becomes clickable again so
        // the player can retry.
        Play.Do("click PowerUp0", "click WatchAD", "wait 31"); // the ad doesn't load in time
        Assert.Equal("<color=red>Request timed out</color>", Play.Find<Text>("Status").text);
        Assert.True(Play.Find<Button>("WatchAD").interactable);
        Play.Do("click WatchAD", "wait 1");
        Advertisement.loading = false; // the ad loads while the game stands still
        Play.Do("wait 1");
        Assert.Equal("3", Ammo(0));

        Play.Start("MaxLevel", "1");
        // Without a choice the offer is still open after five seconds and gone after six, and the
        // game resumes with no ammo granted.
        Play.Do("click Level1", "wait 5");
        Assert.True(Open());
        Play.Do("wait 1");
        Assert.False(Open());
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { "0", "0", "0" }, new[] { Ammo(0), Ammo(1), Ammo(2) });
    }

    [Fact]
    public void PremiumChoosesFreeAndCloseGoesOnWithout()
    {
        // For a premium player the offer is still open after ten seconds and the pick is free, so
        // coins stay at 300.
        Play.StartPremium("MaxLevel", "1", "Coins", "300");
        Play.Do("click Level1", "wait 10");
        Assert.Equal("Choose a 3x PowerUp!", Play.Find<Text>("SubHead").text);
        Play.Do("click PowerUp2");
        Assert.Equal("3", Ammo(2));
        Assert.Equal(300, PlayerPrefs.GetInt("Coins"));
        Assert.False(Open());

        Play.Start("MaxLevel", "0");
        Play.Do("click Level1", "wait 10"); // a first game has no timer
        Assert.True(Open());
        // Close dismisses the offer without a power-up and makes Pause usable again.
        Play.Do("click Close");
        Assert.False(Open());
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Find<Button>("Pause").interactable);
    }

    [Fact]
    public void PayingWithTooFewCoinsSaysHowManyThereAre()
    {
        Play.Start("Coins", "249", "MaxLevel", "1");
        Play.Do("click Level1", "wait 0.1", "click PowerUp0", "click Pay");

        Assert.Equal("<color=red> You only have 249C! </color>", Play.Find<Text>("Status").text);
        Assert.Equal(249, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("0", Ammo(0));
        Assert.True(Open());
    }
}
