using System.Globalization;
using Xunit;

public class CloudSaveTest
{
    [Fact]
    public void SignedInCoinsAreWrittenToTheSavedGame()
    {
        Play.Start();
        Play.Do("click SignIn", "wait 0.1");
        Assert.True(CloudSave.IsCloudActive);

        CloudSave.AddCoins(150);

        Assert.Equal("0;0;0;0;150;1;1,0,0,0,0,0", Play.SavedGame());

        GooglePlayGames.PlayGamesPlatform.offline = true; // a save that fails doesn't hold back the next
        CloudSave.AddCoins(20);
        GooglePlayGames.PlayGamesPlatform.offline = false;
        CloudSave.AddCoins(30);
        Assert.Equal("0;0;0;0;200;1;1,0,0,0,0,0", Play.SavedGame());

        CloudSave.AddCoinMultiplier(0.5f); // read and written again on a phone that writes 1,5
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Play.Reopen(); // signed in again by itself
            Play.Do("wait 0.1");
            Assert.Equal(1.5f, CloudSave.CoinMultiplier);
            CloudSave.AddCoins(10);
            Assert.Equal("0;0;0;0;210;1.5;1,0,0,0,0,0", Play.SavedGame());
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }
}
