// Stands in for the Google Play Games plugin (sign-in, achievements, leaderboards, Saved Games).
// A local player signs in; achievements and scores are kept here and logged; each saved game's
// bytes are a file under Application.persistentDataPath/SavedGames. Callbacks answer at once.
// A test may take the network away: saved games then fail to open.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        PlayGamesClientConfiguration configuration;
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        readonly ISavedGameClient savedGameClient = new SavedGameClient();

        // what the player has been given: achievement progress (percent), achievement steps,
        // and the best score on each leaderboard
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        public readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        // Test-only: while set, saved games can't be reached (a network error).
        public static bool offline;

        PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                    instance = new PlayGamesPlatform(new PlayGamesClientConfiguration.Builder().Build());
                return instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null)
                instance = new PlayGamesPlatform(configuration);
            else
                instance.configuration = configuration;
        }

        public static void Activate()
        {
            Social.Active = Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public ISavedGameClient SavedGame
        {
            get { return savedGameClient; }
        }

        public void SignOut()
        {
            user.authenticated = false;
            Debug.Log("Google Play Games: signed out");
        }

        /// <summary>
        /// Progress is kept only in this object's memory; the real plugin sends it to the Play
        /// Games servers.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                callback(false);
                return;
            }
            achievements[achievementID] = progress;
            Debug.Log("Google Play Games: achievement " + achievementID + " at " + progress + "%");
            callback(true);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                callback(false);
                return;
            }
            int done;
            achievementSteps.TryGetValue(achievementID, out done);
            achievementSteps[achievementID] = done + steps;
            Debug.Log("Google Play Games: achievement " + achievementID + " at " + (done + steps) + " steps");
            callback(true);
        }

        /// <summary>
        /// Scores stay in memory and go to no server, unlike the real plugin.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                callback(false);
                return;
            }
            long best;
            if (!scores.TryGetValue(board, out best) || score > best)
                scores[board] = score;
            Debug.Log("Google Play Games: score " + score + " on " + board);
            callback(true);
        }

        /// <summary>
        /// Logs the stored values instead of opening the Play Games achievements screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Debug.Log("Google Play Games: achievements");
            foreach (var a in achievements)
                Debug.Log("  " + a.Key + ": " + a.Value + "%");
            foreach (var a in achievementSteps)
                Debug.Log("  " + a.Key + ": " + a.Value + " steps");
        }

        /// <summary>
        /// Logs the stored scores instead of opening the leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            Debug.Log("Google Play Games: leaderboards");
            foreach (var s in scores)
                Debug.Log("  " + s.Key + ": " + s.Value);
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }

        /// <summary>
        /// Sign-in always succeeds at once here, with no sign-in screen and no failure, both of
        /// which the real plugin can produce.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Google Play Games: signed in as the local player");
            callback(true);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }

    public class PlayGamesClientConfiguration
    {
        public bool EnableSavedGames { get; private set; }

        public class Builder
        {
            bool enableSavedGames;

            public Builder EnableSavedGames()
            {
                enableSavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { EnableSavedGames = enableSavedGames };
            }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime,
        UseOriginal,
        UseUnmerged
    }

    public enum SavedGameRequestStatus
    {
        Success,
        NetworkError
    }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        public string UpdatedDescription { get; private set; }

        public struct Builder
        {
            string description;

            public Builder WithUpdatedDescription(string description)
            {
                this.description = description;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate { UpdatedDescription = description };
            }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

        void ReadBinaryData(ISavedGameMetadata metadata,
            Action<SavedGameRequestStatus, byte[]> completedCallback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    class SavedGameMetadata : ISavedGameMetadata
    {
        public string Filename { get; set; }
    }

    // One file per save; opening a save that does not exist yet makes it, empty.
    class SavedGameClient : ISavedGameClient
    {
        static string PathOf(string filename)
        {
            return Path.Combine(Application.persistentDataPath, "SavedGames", filename);
        }

        /// <summary>
        /// The data source and conflict strategy are ignored here, since there is a single local
        /// file and no conflict can arise.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
        {
            if (PlayGamesPlatform.offline)
            {
                completedCallback(SavedGameRequestStatus.NetworkError, null);
                return;
            }
            string path = PathOf(filename);
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, new byte[0]);
            }
            completedCallback(SavedGameRequestStatus.Success, new SavedGameMetadata { Filename = filename });
        }

        public void ReadBinaryData(ISavedGameMetadata metadata,
            Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            byte[] data = File.ReadAllBytes(PathOf(metadata.Filename));
            Debug.Log("Google Play Games: read save " + metadata.Filename + " (" + data.Length + " bytes)");
            completedCallback(SavedGameRequestStatus.Success, data);
        }

        /// <summary>
        /// Only the description is taken from the metadata update and logged; nothing else about
        /// the save's metadata is stored.
        /// </summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            File.WriteAllBytes(PathOf(metadata.Filename), updatedBinaryData);
            Debug.Log("Google Play Games: wrote save " + metadata.Filename + " (" + updatedBinaryData.Length
                + " bytes): " + updateForMetadata.UpdatedDescription);
            callback(SavedGameRequestStatus.Success, metadata);
        }
    }
}
