using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the host in a fresh save folder and plays typed commands; the engine and the
// game's statics are shared, so each test starts from a clean slate.
static class Play
{
    public static string Start(params string[] prefs)
    {
        // A new GUID folder, so no PlayerPrefs or saved game from earlier tests is read.
        return Open(Path.Combine(Path.GetTempPath(), "cosmic-strike-" + Guid.NewGuid().ToString("N")), prefs);
    }

    // a premium player: signed in, and the premium pack bought with a purchase the test approves
    public static string StartPremium(params string[] prefs)
    {
        // Paid cards need a sign-in, so it comes before the purchase.
        var log = Start(prefs) + Do("click SignIn", "wait 0.1");
        UnityEngine.Purchasing.UnityPurchasing.ApproveNextPurchase();
        return log + Do("click Pay0", "wait 0.1");
    }

    // the app opened again on the same phone: what the last run saved (PlayerPrefs, saved games) is read back
    public static string Reopen()
    {
        // Writes the prefs to the folder, so the next Open reads them back.
        PlayerPrefs.Save();
        return Open(Application.persistentDataPath);
    }

    static string Open(string folder, params string[] prefs)
    {
        Application.persistentDataPath = folder;
        Engine.Reset();
        // The game's statics are reset, and of the engine assembly only those of Social, Google
        // Play, Purchasing and Advertisements.
        foreach (var type in typeof(CloudSave).Assembly.GetTypes().Concat(typeof(Social).Assembly.GetTypes().Where(Service)))
            ResetStatics(type);
        // The reset left Social.Active empty.
        Social.Active = new UnityEngine.SocialPlatforms.Local();
        UnityEngine.Advertisements.Advertisement.showResult = UnityEngine.Advertisements.ShowResult.Finished;
        // A fixed seed, so random choices come out the same on every run.
        UnityEngine.Random.InitState(7);
        // Name/value pairs, all ints. An unpaired last name is ignored, and a value that isn't an
        // int throws. Floats are set after Start.
        for (int i = 0; i + 1 < prefs.Length; i += 2) PlayerPrefs.SetInt(prefs[i], int.Parse(prefs[i + 1]));
        return Output(() => Host.Start(folder));
    }

    // runs the commands, one a line, and returns what the game printed
    public static string Do(params string[] commands)
    {
        return Output(() => { foreach (var c in commands) Host.Command(c); });
    }

    public static string Output(Action action)
    {
        // The console is restored even when the commands throw, as one purchase test expects.
        var before = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { action(); }
        finally { Console.SetOut(before); }
        return text.ToString();
    }

    // what the Google Play stand-in keeps as the game's saved game
    public static string SavedGame()
    {
        // Stays null unless both callbacks run before the method returns.
        string saved = null;
        var client = GooglePlayGames.PlayGamesPlatform.Instance.SavedGame;
        client.OpenWithAutomaticConflictResolution("defaultSave", GooglePlayGames.BasicApi.DataSource.ReadCacheOrNetwork, GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy.UseLongestPlaytime,
            (status, game) => client.ReadBinaryData(game, (s, bytes) => saved = System.Text.Encoding.ASCII.GetString(bytes)));
        return saved;
    }

    public static T Find<T>(string name) where T : Component
    {
        // GameObject.Find sees only active objects. A missing object throws here.
        return GameObject.Find(name).GetComponent<T>();
    }

    static bool Service(Type type)
    {
        var ns = type.Namespace ?? "";
        // A type with no namespace is treated as "".
        return type == typeof(Social) || ns.StartsWith("GooglePlayGames") || ns.StartsWith("UnityEngine.Purchasing") || ns == "UnityEngine.Advertisements";
    }

    // as a new start of the app: static fields back to their defaults (names and arrays keep their initial form)
    static void ResetStatics(Type type)
    {
        // Fields of an open generic type can't be read.
        if (type.ContainsGenericParameters) return;
        foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            // Constants, readonly fields and strings keep their values.
            if (f.IsLiteral || f.IsInitOnly || f.FieldType == typeof(string)) continue;
            var value = f.GetValue(null);
            // An array becomes a new zeroed one of the same element type and length. Delegates
            // stay. Other fields become 0, false or null.
            if (value is Array a) f.SetValue(null, Array.CreateInstance(a.GetType().GetElementType(), a.Length));
            else if (!(value is Delegate)) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        }
    }
}
