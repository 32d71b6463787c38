/*
 * Checks the main menu after a fresh start. Each test seeds PlayerPrefs through Play.Start or
 * Play.StartPremium, drives buttons and sliders with Play.Do commands, and then reads back UI
 * texts, audio sources and PlayerPrefs. Play.Do returns what the game printed, so the test checks
 * that log for actions that leave the game, such as opening the store page or sending a share
 * intent, and for a refusal to open a level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The menu as a player opens it: music, the sign-in prompt, coins, the rate/share prompt, settings, levels.
public class MenuTests
{
    [Fact]
    public void OpeningShowsTheMenuWithMusicSignInPromptCoinsAndARatePrompt()
    {
        // The seeded value is written before the host starts, so the menu shows the coins as read
        // from PlayerPrefs.
        Play.Start("Coins", "750");

        var music = Play.Find<AudioSource>("Music");
        Assert.True(music.isPlaying);
        Assert.Equal("menu0", music.clip.name);
        // SignIn is never clicked here, so the sign-in attempt fails and LoggedIn stays "0".
        Assert.Contains("Login Failed!", Play.Find<Text>("LoadingText").text);
        Assert.Equal("0", PlayerPrefs.GetString("LoggedIn"));
        Assert.Equal("750", Play.Find<Text>("Coins").text);
        // The XOR holds only when exactly one of the two prompts exists, never both and never
        // neither.
        Assert.True(GameObject.Find("RateMe") != null ^ GameObject.Find("ShareMe") != null);

        // After three seconds the loading overlay is expected to be gone.
        Play.Do("wait 3");
        Assert.Null(GameObject.Find("Loading"));
    }

    [Fact]
    public void SettingsSlidersWriteThePrefsAndVolumesAndTrackChangesTheMusic()
    {
        Play.Start();
        // Each slide command sets one slider, and the asserts below check that its value reaches
        // both PlayerPrefs and the live audio sources or flags.
        Play.Do("slide MusicVolume 0.4", "slide EffectVolume 0.6", "slide ScreenEffect 1", "slide Vibration 1");

        var music = Play.Find<AudioSource>("Music");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("music"));
        Assert.Equal(0.4f, music.volume);
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("audioEffect"));
        Assert.Equal(0.6f, Play.Find<AudioSource>("Speaker").volume);
        Assert.Equal(1, PlayerPrefs.GetInt("screenEffect"));
        Assert.Equal(1, PlayerPrefs.GetInt("vibEffect"));
        Assert.True(Vibration.allowVibration);

        // The wait gives the track change time to swap and start the next clip, and the volume set
        // above must carry over to the new clip.
        Play.Do("click Track", "wait 2.5");
        Assert.Equal(1, PlayerPrefs.GetInt("audioTrack"));
        Assert.Equal("menu1", music.clip.name);
        Assert.True(music.isPlaying);
        Assert.Equal(0.4f, music.volume);
    }

    [Fact]
    public void RateOpensTheStoreAndShareSendsTheShareIntent()
    {
        Play.Start("RateMe", "2"); // shared before: the rate prompt is shown

        var log = Play.Do("click Rate");
        Assert.Contains("OpenURL: market://details?id=com.norlalio.cosmicstrike", log);
        // A rate click raises RateMe from 2 to 3 and removes the prompt.
        Assert.Equal(3, PlayerPrefs.GetInt("RateMe"));
        Assert.Null(GameObject.Find("RateMe"));

        // The wait runs inside the same Do call, so anything printed during it is also in the
        // returned log.
        log = Play.Do("click ShareGame", "wait 1.1");
        Assert.Contains("startActivity(Intent { act=android.intent.action.CHOOSER android.intent.extra.INTENT=Intent { act=android.intent.action.SEND typ=text/plain", log);
        Assert.Contains("android.intent.extra.TEXT=https://play.google.com/store/apps/details?id=com.example.cosmicstrike", log);
    }

    /// <summary>
    /// Each row gives whether the player is premium, the seeded MaxLevel, the level clicked and the
    /// scene expected to be active afterwards.
    /// </summary>
    [Theory]
    [InlineData(false, 3, 2, "MainMenu")] // continuing is a premium perk, even to an unlocked level
    [InlineData(false, 0, 12, "MainMenu")] // so is endless mode
    [InlineData(true, 3, 5, "MainMenu")] // a level above MaxLevel stays locked
    [InlineData(false, 0, 1, "1")]
    [InlineData(false, 0, 13, "1")] // the demo
    [InlineData(true, 3, 3, "1")]
    public void ChoosingALevelKeepsToPremiumAndMaxLevel(bool premium, int maxLevel, int level, string scene)
    {
        if (premium) Play.StartPremium("MaxLevel", maxLevel.ToString());
        else Play.Start("MaxLevel", maxLevel.ToString());

        var log = Play.Do("click Level" + level, "wait 0.1");

        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        // A refused level prints a line starting with "Level N: ", so the log has it exactly when
        // the menu stays open; for example, level 5 with MaxLevel 3 stays in MainMenu and prints
        // "Level 5: ".
        Assert.Equal(scene == "MainMenu", log.Contains("Level " + level + ": "));
    }
}
