// Stands in for Unity Ads (UnityEngine.Advertisements). Ads are ready once Initialize is called;
// Show reports showResult (Finished unless a test sets Skipped or Failed) at once. A test may hold
// the ads back as still loading.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        // Test-only: what the viewer does with the next ads.
        public static ShowResult showResult = ShowResult.Finished;

        // Test-only: while set, no ad is ready (still loading).
        public static bool loading;

        public static void Initialize(string gameId)
        {
            initialized = true;
            Debug.Log("Unity Ads: initialized " + gameId);
        }

        public static bool IsReady(string placementId)
        {
            return initialized && !loading;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads: " + placementId + " shown, " + showResult);
            showOptions.resultCallback(showResult);
        }
    }
}
