// A plain stand-in for the Unity Ads service: there is no ad network here, so no ad is ever ready,
// unless a test loads one with its own call (Load); Show then plays it at once and tells the caller how
// it ended: watched to the end, unless a test has it skipped (result).
using System;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// Unity Ads also has Failed; this stub never reports it.
    /// </summary>
    public enum ShowResult { Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool ready;
        public static ShowResult result = ShowResult.Finished;
        public static bool isShowing => false;  // an ad plays at once, so none is showing when asked
        public static void Initialize(string gameId) { }
        public static bool IsReady() => ready;
        public static void Load(string placementId) => ready = true;

        public static void Show(ShowOptions options)
        {
            ready = false;
            options.resultCallback(result);
        }
    }
}
