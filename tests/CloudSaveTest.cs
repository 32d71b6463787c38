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
    }
}
