/*
 * Keeps the game's progress in a Google Play Games saved game called defaultSave, stored as one
 * semicolon-separated ASCII string. StartCloud opens the save for reading. ReadFile then parses
 * the string into the static fields and copies them into PlayerPrefs. If the save is nearly empty,
 * ReadFile first seeds the string from PlayerPrefs and commits it. After that first read the cloud
 * is marked active and the scene reloads. Each setter changes a field and calls TrySave, which
 * opens the save in edit mode, or queues the change while another request is running. The shared
 * action field tells the open callback whether to seed, edit or read.
 */
using System.Text;
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;

public static class CloudSave
{
    /// <summary>
    /// Stays false until the read started by StartCloud has parsed the save, so setters called
    /// before then only change the in-memory fields.
    /// </summary>
    public static bool IsCloudActive { get; private set; } = false;
    /// <summary>
    /// True while an open, commit or read request is in flight, so TrySave queues a change instead
    /// of opening a second request.
    /// </summary>
    public static bool Working { get; private set; }
    /// <summary>
    /// Layout is DevStatus;Premium;MaxLevel;Highscore;Coins;CoinMultiplier;six comma-separated ship
    /// flags, for example 0;0;3;1200;250;1.5;1,1,0,0,0,0.
    /// </summary>
    public static string CloudDataBase { get; private set; }

    //database
    public static int DevStatus { get; private set; }
    public static int Premium { get; private set; }
    public static int MaxLevel { get; private set; }
    public static int Highscore { get; private set; }
    public static int Coins { get; private set; }
    public static float CoinMultiplier { get; private set; }
    /// <summary>
    /// Six slots indexed directly by SetShip, so a ship ID outside 0–5 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static bool[] Ships { get; private set; } = new bool[6];

    /// <summary>
    /// Time.time when the current request began, subtracted in the callbacks to show elapsed
    /// seconds.
    /// </summary>
    static float time;
    static int action; //-1 = saving; 0 = editing; 1 = reading;



    public static void StartCloud()
    {
        IsCloudActive = false;
        Working = false;
        // IsCloudActive is cleared first so that ReadFile takes its first-load branch for this
        // read.
        OpenSave(1);

        CloudDebugger.UpdateStatus("Booting");
    }
    public static void DisableCloud()
    {        
        IsCloudActive = false;

        CloudDebugger.UpdateStatus("Disabled");
    }

    public static void SetDevStatus(int i)
    {
        DevStatus = i;
        TrySave();
    }

    public static void SetPremium(int i)
    {
        Premium = i;
        TrySave();
    }

    public static void SetMaxLevel(int i)
    {
        MaxLevel = i;
        TrySave();
    }

    public static void SetHighScore(int i)
    {
        Highscore = i;
        TrySave();
    }

    public static void AddCoins(int i)
    {
        Coins += i;
        TrySave();
    }

    public static void SetCoins(int i)
    {
        Coins = i;
        TrySave();
    }

    public static void AddCoinMultiplier(float i)
    {
        CoinMultiplier += i;
        TrySave();
    }

    public static void SetCoinMultiplier(float i)
    {
        CoinMultiplier = i;
        TrySave();
    }

    public static void SetShip(int shipID, bool bought)
    {
        Ships[shipID] = bought;
        TrySave();
    }

    /// <summary>
    /// Sets every listed slot first, so only one save is started.
    /// </summary>
    public static void SetShip(int[] shipIDs, bool bought)
    {
        for (int i = 0; i < shipIDs.Length; i++)
        {
            Ships[shipIDs[i]] = bought;
        }
        TrySave();
    }

    /// <summary>
    /// While a request runs, the change is only flagged, and SaveCallback later starts one edit
    /// covering all queued changes.
    /// </summary>
    public static void TrySave()
    {
        if (!IsCloudActive) return;        
        if (!Working) OpenSave(0);
        else unsavedData = true;
        
    }


    /// <summary>
    /// act decides what SavedGameOpen does: -1 commits CloudDataBase unchanged, 0 rebuilds it from
    /// the fields and commits it, and 1 reads it. Nothing is requested unless the local user is
    /// signed in.
    /// </summary>
    public static void OpenSave(int act)
    {
        Working = true;
        time = 0;
        time = Time.time;
        action = act;
        CloudDebugger.UpdateAction("(Working)");

        if (UnityEngine.Social.localUser.authenticated)
        {
            // Opens from cache or network; on a version conflict the plugin keeps the version with
            // the longest playtime.
            CloudDebugger.UpdateStatus("Opening");
            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution("defaultSave", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpen);
        }
    }

    static void SavedGameOpen(SavedGameRequestStatus reqStatus, ISavedGameMetadata metadata)
    {
        if (reqStatus == SavedGameRequestStatus.Success)
        {
            if (action == -1)
            {
                CloudDebugger.UpdateStatus("Saving");
                // Commits the seed string built in ReadFile as it is, without rebuilding it from
                // the fields.
                var bytes = System.Text.Encoding.ASCII.GetBytes(CloudDataBase);
                SavedGameMetadataUpdate updateForMetadata =
                             new SavedGameMetadataUpdate.Builder()
                             .WithUpdatedDescription("Last saved on " + System.DateTime.Today.ToString())
                             .Build();

                ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(metadata, updateForMetadata, bytes, SaveCallback);

            }
            else if (action == 0)
            {
                CloudDebugger.UpdateStatus("Editing");
                // Snapshots the current fields, so the commit includes every change made up to
                // here.
                GetRawDataBase();

                CloudDebugger.UpdateDatabase(CloudDataBase);

                var bytes = System.Text.Encoding.ASCII.GetBytes(CloudDataBase);
                // Cleared right after the snapshot, so a setter call after this point sets it
                // again and causes a further save.
                unsavedData = false;

                SavedGameMetadataUpdate updateForMetadata =
                             new SavedGameMetadataUpdate.Builder()
                             .WithUpdatedDescription("Last saved on " + System.DateTime.Today.ToString())
                             .Build();

                ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(metadata, updateForMetadata, bytes, SaveCallback);
            }
            else if (action == 1)
            {
                CloudDebugger.UpdateStatus("Reading");
                ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(metadata, ReadFile);
            }
        }
        else Working = false;
    }

    static void SaveCallback(SavedGameRequestStatus reqStatus, ISavedGameMetadata metadata)
    {
        if (reqStatus == SavedGameRequestStatus.Success)
        {
            Debug.Log("Cloud File Saved!");
            // action still holds the value given to OpenSave, which separates a seed save (-1)
            // from an edit.
            if(action == -1) CloudDebugger.UpdateStatus("SAVED(" + Math.Round(Time.time - time, 2) + "s)");
            else CloudDebugger.UpdateStatus("EDITED(" + Math.Round(Time.time - time, 2) + "s)");

            Working = false;
            time = 0;
            CloudDebugger.UpdateAction("Ready");

            // Starts the queued save for changes that arrived during this commit.
            if (unsavedData) OpenSave(0);
        }
        else Working = false;
    }
    static bool unsavedData = false;

    static void ReadFile(SavedGameRequestStatus reqStatus, byte[] data)
    {
        if (reqStatus == SavedGameRequestStatus.Success)
        {
            CloudDebugger.UpdateStatus("READ11");
            // Cleared before the branch below, which may start a seed save through OpenSave(-1).
            Working = false;
            if (data != null)
            {
                CloudDataBase = System.Text.Encoding.ASCII.GetString(data);   
            }

            if (!IsCloudActive)
            {
                // Shorter than 10 characters counts as empty and is seeded from PlayerPrefs. With
                // no keys set, the seed is 0;0;0;0;0;1;1,0,0,0,0,0, and the first ship flag is
                // fixed at 1.
                if (CloudDataBase.Length < 10)
                {
                    CloudDebugger.UpdateStatus("READ1");
                    // A stored premiumStatus of 1 is rewritten as 41253 before it goes into the
                    // seed.
                    if(PlayerPrefs.GetInt("premiumStatus") == 1) PlayerPrefs.SetInt("premiumStatus", 41253);
                    CloudDebugger.UpdateStatus("READ2");
                    CloudDataBase =  PlayerPrefs.GetInt("DevStatus", 0) + ";" + PlayerPrefs.GetInt("premiumStatus", 0) + ";" + PlayerPrefs.GetInt("MaxLevel", 0) + ";" + PlayerPrefs.GetInt("highScore", 0) + ";" + PlayerPrefs.GetInt("Coins", 0) + ";" + PlayerPrefs.GetFloat("CoinMultiplier", 1).ToString(CultureInfo.InvariantCulture) + ";1," + PlayerPrefs.GetInt("Ship1", 0) + "," + PlayerPrefs.GetInt("Ship2", 0) + "," + PlayerPrefs.GetInt("Ship3", 0) + "," + PlayerPrefs.GetInt("Ship4", 0) + "," + PlayerPrefs.GetInt("Ship5", 0);
                    
                    CloudDebugger.UpdateStatus("READ3");
                    // Parsing below continues on the same seed string without waiting for this
                    // commit.
                    OpenSave(-1);
                    CloudDebugger.UpdateStatus("READ5");
                }

                CloudDebugger.UpdateStatus("READ22");
                CloudDebugger.UpdateDatabase(CloudDataBase);
                GetDataFromDataBase();

                CloudDebugger.UpdateStatus("READ33");
                // Overwrites the local keys with the parsed cloud values.
                SetLocalDataFromDatabase();

                IsCloudActive = true;

                CloudDebugger.UpdateStatus("READ44");
                // Restarts the active scene's objects after the local keys were overwritten.
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                CloudDebugger.UpdateStatus("READ55");
            }

            CloudDebugger.UpdateStatus("READ(" + Math.Round(Time.time - time, 2) + "s)");

            CloudDebugger.UpdateAction("Ready");
        }
    }

    /// <summary>
    /// Ships[0] is not stored, because the loop writes only slots 1–5 as Ship1 to Ship5.
    /// </summary>
    static void SetLocalDataFromDatabase()
    {
        PlayerPrefs.SetInt("DevStatus", DevStatus);
        PlayerPrefs.SetInt("premiumStatus", Premium);
        PlayerPrefs.SetInt("MaxLevel", MaxLevel);
        PlayerPrefs.SetInt("highScore", Highscore);
        PlayerPrefs.SetInt("Coins", Coins);
        PlayerPrefs.SetFloat("CoinMultiplier", CoinMultiplier);
        for (int i = 1; i < 6; i++)
        {
            PlayerPrefs.SetInt("Ship" + i, Ships[i] ? 1: 0);
        }
    }

    /// <summary>
    /// Needs seven fields and six ship flags; a missing field or a non-number throws. For
    /// 0;0;3;1200;250;1.5;1,1,0,0,0,0 this gives MaxLevel 3, Coins 250, a multiplier of 1.5 and
    /// ships 0 and 1 owned.
    /// </summary>
    static void GetDataFromDataBase()
    {
        string[] data = CloudDataBase.Split(';');
        DevStatus = int.Parse(data[0]);
        Premium = int.Parse(data[1]);
        MaxLevel = int.Parse(data[2]);
        Highscore = int.Parse(data[3]);
        Coins = int.Parse(data[4]);
        // A decimal comma becomes a point first, so 1,5 and 1.5 both parse as 1.5.
        CoinMultiplier = float.Parse(data[5].Replace(',', '.'), CultureInfo.InvariantCulture);

        string[] ships = data[6].Split(',');
        for (int i = 0; i < 6; i++)
        {
            // Only the exact text 1 counts as owned.
            Ships[i] = ships[i] == "1" ? true : false;
        }
    }

    /// <summary>
    /// Builds the layout GetDataFromDataBase reads, with the multiplier written in invariant
    /// culture so it uses a decimal point.
    /// </summary>
    static void GetRawDataBase()
    {
        CloudDataBase = DevStatus.ToString() + ";" + Premium.ToString() + ";" + MaxLevel.ToString() + ";" + Highscore.ToString() + ";" + Coins.ToString()  + ";" + CoinMultiplier.ToString(CultureInfo.InvariantCulture) + ";";

        for (int i = 0; i < Ships.Length; i++)
        {
            CloudDataBase += Ships[i] ? "1" : "0";
            // No comma follows the last flag, so six flags give five commas.
            if (i != Ships.Length - 1) CloudDataBase += ",";
        }
    }
}
