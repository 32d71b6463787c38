using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using Xunit;

public class CloudSaveTest
{
    static string SavedGame()
    {
        string saved = null;
        var client = PlayGamesPlatform.Instance.SavedGame;
        client.OpenWithAutomaticConflictResolution("defaultSave", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime,
            (status, game) => client.ReadBinaryData(game, (s, bytes) => saved = Encoding.ASCII.GetString(bytes)));
        return saved;
    }

    [Fact]
    public void SignedInCoinsAreWrittenToTheSavedGame()
    {
        Play.Start();
        Play.Do("click SignIn", "wait 0.1");
        Assert.True(CloudSave.IsCloudActive);

        CloudSave.AddCoins(150);

        Assert.Equal("0;0;0;0;150;1;1,0,0,0,0,0", SavedGame());
    }
}
