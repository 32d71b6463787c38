/*
 * Tests scoring and the game-over panel. Score parses the in-level Score text. PlayAndCrash plays
 * level 1 with Aid.Fight until the score reaches 20 or ten seconds pass, keeps that score, and
 * then lets Aid.Crash turn off the ship's invincibility and send an enemy into it. Aid.Killed is
 * shared static state, so the constructor clears it before each test.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The score: what a kill is worth, and the game-over panel (highscore, coins, leaderboard).
public class ScoreTests
{
    public ScoreTests() { Aid.Killed.Clear(); }

    static int Score { get { return int.Parse(Play.Find<Text>("Score").text); } }

    // plays level 1 with the test's help until some enemies are down, then lets one crash into the ship
    static int PlayAndCrash()
    {
        Play.Do("click Level1", "wait 0.1", "click Close");
        Aid.Fight(10, () => Score >= 20);
        int score = Score;
        Aid.Crash();
        return score;
    }

    [Fact]
    public void GameOverSavesTheHighscoreAddsCoinsTimesTheMultiplierAndReportsTheScore()
    {
        Play.Start("Coins", "100");
        PlayerPrefs.SetFloat("CoinMultiplier", 1.5f);
        Play.Do("click SignIn", "wait 0.1");

        int score = PlayAndCrash();

        Assert.True(Play.Find<PlayerController>("Player").Ads.activeSelf);
        Assert.Equal("New Highscore!", Play.Find<Text>("Title").text);
        Assert.Equal("Score: " + score + "\nHighscore: " + score, Play.Find<Text>("FinalScore").text);
        Assert.Equal(score, PlayerPrefs.GetInt("highScore"));
        Assert.Equal("x1.5", Play.Find<Text>("Multiplier").text);
        // Earned coins are the score times the multiplier in integer arithmetic: with 100 starting
        // coins and a score of 24, 100 + 24 * 3 / 2 = 136.
        Assert.Equal(100 + score * 3 / 2, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(100 + score * 3 / 2, CloudSave.Coins);
        Assert.Equal(score, PlayGamesPlatform.Instance.scores["YOUR_LEADERBOARD_ID"]);

        Play.Do("click Menu", "wait 0.1");
        Assert.Equal((100 + score * 3 / 2).ToString(), Play.Find<Text>("Coins").text);
    }

    [Fact]
    public void BelowTheHighscoreItIsKeptAndTheMultiplierCountsOneDecimal()
    {
        Play.Start("highScore", "500");
        PlayerPrefs.SetFloat("CoinMultiplier", 1.25f);

        int score = PlayAndCrash();

        Assert.Equal("Game Over", Play.Find<Text>("Title").text);
        Assert.Equal("Score: " + score + "\nHighscore: 500", Play.Find<Text>("FinalScore").text);
        Assert.Equal(500, PlayerPrefs.GetInt("highScore"));
        // The multiplier 1.25 shows as x1.2 and pays score * 6 / 5, so a score of 25 earns 30
        // coins.
        Assert.Equal("x1.2", Play.Find<Text>("Multiplier").text);
        Assert.Equal(score * 6 / 5, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void AKillIsWorthItsTierOfHalfTheHealth()
    {
        Play.Start();
        Play.Do("click Level13", "wait 0.1", "click Close");
        var spawner = Aid.Level<Spawner>();

        // The healths sit on either side of 10, 30 and 70: 9 is worth 1, 10 is worth 5, 29 is
        // worth 10, 30 is worth 15, 69 is worth 30 and 70 is worth 35.
        int[] healths = { 9, 10, 29, 30, 69, 70 };
        // Select is lazy, so the spawns and waits run only when Assert.Equal enumerates worth, one
        // element at a time.
        var worth = healths.Select(h =>
        {
            spawner.Spawn(spawner.Enemys[0], 0.5f, 1.2f, float.PositiveInfinity, false);
            var enemy = spawner.ReturnSpawn().GetComponent<Health>();
            enemy.health = h;
            // A wait before reading the score lets the enemy's health settle while it is alive,
            // and the difference after the second wait is that one kill's worth.
            Play.Do("wait 0.1");
            int before = Score;
            enemy.health = 0;
            Play.Do("wait 0.1");
            return Score - before;
        });

        Assert.Equal(new[] { 1, 5, 10, 15, 30, 35 }, worth);
    }
}
