using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The test's help to the player, so that levels can be played through in a test: the ship cannot be hurt and
// every living enemy falls as soon as it is on the scene. Spawning, counting, boss waves and level changes are
// left to the levels' own scripts.
static class Aid
{
    /// <summary>
    /// Enemy names in the order the help dropped them, with repeats. It is static, so each test
    /// class clears it in its constructor.
    /// </summary>
    public static readonly List<string> Killed = new List<string>();

    // runs the commands (a wait by default) over and over for up to `seconds` of game time, helping before each
    // round, until `done`; returns what the game printed
    public static string Fight(float seconds, Func<bool> done = null, Func<GameObject, bool> spare = null, params string[] commands)
    {
        // With no commands, `params` gives an empty array, not null. The default wait keeps the
        // game moving between rounds.
        if (commands.Length == 0) commands = new[] { "wait 0.1" };
        var log = new StringBuilder();
        // The limit is on Time.realtimeSinceStartup. `done` is checked before every round, so a
        // condition already true runs no commands.
        for (float end = Time.realtimeSinceStartup + seconds; Time.realtimeSinceStartup < end && (done == null || !done());)
        {
            var player = GameObject.FindGameObjectWithTag("Player");
            // Looked up every round, so a ship that appears later is covered too.
            if (player) player.GetComponent<Health>().invincible = true;
            foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            {
                var health = enemy.GetComponent<Health>();
                // Only living enemies are dropped, so one already at 0 is not added to Killed
                // again.
                if (health && health.health > 0 && (spare == null || !spare(enemy)))
                {
                    health.health = 0;
                    Killed.Add(enemy.name);
                }
            }
            log.Append(Play.Do(commands));
        }
        return log.ToString();
    }

    public static T Level<T>() where T : MonoBehaviour
    {
        // The level scripts and the Spawner all sit on the object tagged SpawnManager.
        return GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<T>();
    }

    // the help stops and an enemy comes at the ship, on its row, from just ahead of it
    public static void Crash()
    {
        var player = GameObject.FindGameObjectWithTag("Player");
        // A later Fight turns this back on.
        player.GetComponent<Health>().invincible = false;
        var spawner = Level<Spawner>();
        spawner.Spawn(spawner.Enemys[0], 0.2f, Screen.height / player.transform.position.y, 12, false);
        // A second lets the enemy reach the ship.
        Play.Do("wait 1");
    }
}

// Choosing a level, the campaign, the mega bosses and the end, endless mode and the demo, as a player reaches them
// from the menu.
public class LevelTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts with an empty Killed.
    /// </summary>
    public LevelTests() { Aid.Killed.Clear(); }

    [Fact]
    public void AChosenLevelRunsItsScriptAndOnlyPremiumKeepsTheShipSwitch()
    {
        Play.StartPremium("MaxLevel", "4");
        Play.Do("click Level4", "wait 0.1");

        Assert.Equal("1", SceneManager.GetActiveScene().name);
        // Lazy: the filter runs when Assert.Equal enumerates it.
        var running = Aid.Level<GameStarter>().script.Where(s => s.enabled);
        Assert.Equal(new MonoBehaviour[] { Aid.Level<Level4>() }, running);
        Assert.Equal("04", Play.Find<Text>("LevelNumber").text);
        Assert.Null(GameObject.FindGameObjectWithTag("Continue"));
        Assert.NotNull(Play.Find<Button>("Switch"));

        Play.Start();
        Play.Do("click Level1", "wait 0.1");
        Assert.True(Aid.Level<Level1>().enabled);
        // The Switch object is still there but has no Button, only the locked sprite.
        Assert.Null(Play.Find<Button>("Switch"));
        Assert.Equal("lockedSwitch", Play.Find<Image>("Switch").sprite.name);
    }

    [Fact]
    public void TheCampaignGoesWaveByWaveBossByBossFromLevel1ToLevel8()
    {
        Play.Start();
        // Signing in makes the achievement progress show in the log. Close dismisses the starting
        // power-up offer.
        Play.Do("click SignIn", "wait 0.1", "click Level1", "wait 0.1", "click Close");

        var maxLevels = new List<int>();
        var log = Aid.Fight(400, () =>
        {
            // Records each new MaxLevel once, in the order it changes.
            int max = PlayerPrefs.GetInt("MaxLevel");
            if (maxLevels.LastOrDefault() != max) maxLevels.Add(max);
            return Aid.Level<Level8>().enabled;
        });

        Assert.Contains("wave1\n", log);
        Assert.Contains("wave5\nBoss Wave\n", log);
        Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8 }, maxLevels);
        // 7 of 8 levels cleared gives 87.5%.
        Assert.Contains("achievement CgkI6KeZsMYIEAIQBw at 87.5%", log); // the campaign's progress, a level at a time
        var bosses = Aid.Killed.Where(n => n.StartsWith("Boss")).Distinct();
        Assert.Equal(new[] { "Boss1(Clone)", "Boss2(Clone)", "Boss3(Clone)", "Boss4(Clone)", "Boss5(Clone)", "Boss6(Clone)", "Boss7(Clone)" }, bosses);
        Assert.False(Aid.Level<Level7>().enabled);
        Assert.Equal("08", Play.Find<Text>("LevelNumber").text);
    }

    [Fact]
    public void Level8EndsWhenTheBossEyeIsShotAndTheMegaBossTakesOver()
    {
        Play.StartPremium("MaxLevel", "8");
        Play.Do("click Level8", "wait 0.1", "click Close");

        Func<GameObject, bool> eye = e => e.name == "Eye"; // the help spares the eye: the player shoots it
        // Runs until the boss has stopped moving.
        Aid.Fight(60, () => GameObject.Find("Boss8(Clone)") is GameObject boss && boss.GetComponent<Rigidbody2D>().velocity == Vector2.zero, eye);
        int striders = Aid.Killed.Count(n => n == "Enemy10(Clone)");
        Aid.Fight(9, null, eye);
        // Over 9 seconds, exactly 8 more Enemy10 fall.
        Assert.Equal(striders + 8, Aid.Killed.Count(n => n == "Enemy10(Clone)")); // the boss summons more

        var health = GameObject.Find("Eye").GetComponent<Health>();
        // The eye is spared by the help, so only the Shoot clicks can bring it down.
        Aid.Fight(20, () => health.health <= 0, eye, "click Shoot", "wait 0.1");

        Play.Do("wait 0.1");
        Assert.True(Aid.Level<mBossLevel1>().enabled);
        Assert.False(Aid.Level<Level8>().enabled);
        // Clearing level 8 raises MaxLevel to 9.
        Assert.Equal(9, PlayerPrefs.GetInt("MaxLevel"));
        Play.Do("wait 3");
        Assert.NotNull(GameObject.Find("MegaBoss1(Clone)"));
        Assert.Null(GameObject.Find("Boss8(Clone)"));
    }

    [Fact]
    public void TheMegaBossesTheFalseEndAndThePortalLeadToTheEndSceneScore()
    {
        Play.StartPremium("MaxLevel", "9");
        Play.Do("click Level9", "wait 0.1", "click Close");

        var log = Aid.Fight(120, () => Aid.Level<mBossLevel3>().enabled);
        Assert.Equal(11, PlayerPrefs.GetInt("MaxLevel"));
        Assert.Contains("MegaBoss1(Clone)", Aid.Killed);
        Assert.Contains("MegaBoss2(Clone)", Aid.Killed);

        log += Play.Do("wait 0.1");
        Assert.Equal("You Won!", Play.Find<Text>("BoxHeader").text);
        Play.Do("click BoxClose");
        Assert.Equal("Noob!", Play.Find<Text>("BoxSubHeader").text);
        // After the 4.1 s wait, the fifth continue is the one that brings the "Death!" text.
        Play.Do("wait 4.1", "click BoxContinue", "click BoxContinue", "click BoxContinue", "click BoxContinue");
        Assert.Equal("<color=#9d0000>Death!</color>", Play.Find<Text>("BoxContinueText").text);
        log += Play.Do("click BoxContinue");
        Assert.Null(GameObject.Find("FalseEndBox(Clone)"));
        // Counted across both logs, so a second report of that achievement would fail here.
        Assert.Single(log.Split('\n'), l => l.Contains("YOUR_FINAL_BOSS_ACHIEVEMENT_ID")); // the second mega boss dies once

        var spawner = Aid.Level<Spawner>(); // six extra ships, and the death comes back after each of six crashes
        // Six power-ups at x 0.30 to 0.55, 0.05 apart, so they don't overlap.
        for (int i = 0; i < 6; i++) spawner.powerUp(spawner.powerUpObj, 0.3f + i * 0.05f, 1.65f, 3, 4);
        Play.Do("wait 2.5");
        // Each crash costs one extra ship, so six take the count from 6 to x0.
        for (int i = 0; i < 6; i++) { Aid.Crash(); Play.Do("wait 2.1"); }
        Assert.Equal("x0", Play.Find<Text>("ExtraShips").text);
        Assert.NotNull(GameObject.Find("MegaBoss3(Clone)"));

        // A GameObject converts to bool, so the loop stops once the portal exists.
        Aid.Fight(10, () => GameObject.Find("EndPortal(Clone)"));
        Assert.Contains("MegaBoss3(Clone)", Aid.Killed);
        Assert.Equal("Possible...", Play.Find<Text>("LevelBanner").text);
        int score = Play.Find<ScoreHolder>("Score").score;

        // Holding Right carries the ship into the portal.
        Play.Do("down Right", "wait 4");
        Assert.Equal("EndScene", SceneManager.GetActiveScene().name);
        // The save folder is fresh, so this score is also the highscore.
        Assert.Equal("Score: " + score + "\nHighscore: " + score, Play.Find<Text>("Score").text);
    }

    [Fact]
    public void EndlessModeKeepsSpawningAndTheScoreGrows()
    {
        Play.StartPremium();
        Play.Do("click Level12", "wait 0.1", "click Close");

        int most = 0, before = 0; // the most enemies that came at once
        // Counts how many fell in a single round. It returns false, so Fight always runs its full
        // time.
        Func<bool> count = () => { most = Math.Max(most, Aid.Killed.Count - before); before = Aid.Killed.Count; return false; };
        Aid.Fight(20, count);
        int score = Play.Find<ScoreHolder>("Score").score;
        Aid.Fight(40, count);

        Assert.True(score > 0);
        Assert.True(Play.Find<ScoreHolder>("Score").score > score);
        Assert.True(most >= 5); // a formation
        Assert.Contains(Aid.Killed, n => n.StartsWith("Boss")); // a boss wave after the first ten spawns

        Func<int> bosses = () => Aid.Killed.Where(n => n.StartsWith("Boss") || n == "Bob(Clone)").Distinct().Count();
        // Eight distinct names: the "Boss" ones plus "Bob(Clone)".
        Aid.Fight(300, () => bosses() == 8);
        Assert.Equal(8, bosses()); // every boss of the shuffled list comes, the last one too
    }

    [Fact]
    public void TheDemoShowsItsPhasesAndEndsBackAtTheMenu()
    {
        Play.Start();
        Play.Do("click Level13", "wait 0.1", "click Close", "wait 3");

        Func<string> info = () => Play.Find<Text>("DemoInfo(Clone)").text;
        Assert.Contains("Player Switch", info());
        Play.Do("click Switch", "click Switch", "wait 0.5");
        Assert.Contains("Try Them!", info());

        var seen = new List<string>();
        Aid.Fight(60, () =>
        {
            // The header is the first line, with its size tags stripped.
            var header = info().Split('\n')[0].Replace("<size=35>", "").Replace("</size>", "");
            if (seen.LastOrDefault() != header) seen.Add(header);
            return GameObject.Find("DemoMenu");
        });
        Assert.Equal(new[] { "Try Them!", "Super Shield", "Laser Troop", "Machine Gun Troop", "Mine Launcher", "PREMIUM" }, seen);

        Play.Do("click DemoMenu", "wait 0.1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}
