using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Google Play: sign in and out, achievements and leaderboard, and the cloud save CloudSave keeps as one string.
public class GooglePlayTests
{
    /// <summary>
    /// Writes `database` as the saved game under the same name, source and conflict rule the game
    /// uses, without going through the game. Bytes are ASCII, so the string must hold only ASCII
    /// characters.
    /// </summary>
    static void CloudSaved(string database)
    {
        var client = PlayGamesPlatform.Instance.SavedGame;
        client.OpenWithAutomaticConflictResolution("defaultSave", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime,
            (status, game) => client.CommitUpdate(game, new SavedGameMetadataUpdate.Builder().Build(), Encoding.ASCII.GetBytes(database), (s, g) => { }));
    }

    [Fact]
    public void SignInShowsAchievementsAndLeaderboardThenSignOut()
    {
        Play.Start();

        Play.Do("click SignIn", "wait 0.1");
        Assert.True(CloudSave.IsCloudActive);
        Assert.Equal("1", PlayerPrefs.GetString("LoggedIn"));

        var log = Play.Do("click Track", "click Track", "click Track", "click Achievements", "click Leaderboard");
        Assert.Contains("Google Play Games: achievements\n  ACHIEVEMENT_ID_PLACEHOLDER: 100%", log);
        Assert.Contains("Google Play Games: leaderboards", log);

        // With a player already signed in, the same button signs out.
        Play.Do("click SignIn");
        Assert.False(Social.localUser.authenticated);
        Assert.False(CloudSave.IsCloudActive);
        Assert.Equal("0", PlayerPrefs.GetString("LoggedIn"));
    }

    [Fact]
    public void ANewSaveIsWrittenFromThePlayerPrefs()
    {
        Play.Start("MaxLevel", "4", "highScore", "250", "Coins", "300", "Ship3", "1");

        Play.Do("click SignIn", "wait 0.1");

        // Field order is MaxLevel 4, highScore 250, Coins 300, a multiplier of 1, then one flag
        // per ship: Ship0 and Ship3 are set.
        Assert.Equal("0;0;4;250;300;1;1,0,0,1,0,0", Play.SavedGame());
        Assert.Equal(300, CloudSave.Coins);
    }

    [Fact]
    public void TheNextOpeningSignsInAgainAndRestoresTheSavedGame()
    {
        Play.Start();
        Play.Do("click SignIn", "wait 0.1");
        CloudSaved("0;0;5;900;1234;1.5;1,0,0,0,1,0"); // progress saved on another phone

        // Same folder as before, so LoggedIn "1" is still there and the game signs in on its own.
        var log = Play.Reopen();
        // Gives the sign-in and the cloud read time to land before the checks.
        Play.Do("wait 0.1");

        Assert.Contains("Google Play Games: signed in", log);
        Assert.True(CloudSave.IsCloudActive);
        Assert.Equal(1234, CloudSave.Coins);
        Assert.Equal(1234, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(5, PlayerPrefs.GetInt("MaxLevel"));
        Assert.Equal(900, PlayerPrefs.GetInt("highScore"));
        Assert.Equal(1.5f, PlayerPrefs.GetFloat("CoinMultiplier"));
        Assert.Equal(1, PlayerPrefs.GetInt("Ship4"));
        Assert.Equal("1234", Play.Find<Text>("Coins").text);
    }
}
