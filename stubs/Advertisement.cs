// A plain stand-in for the Unity Ads service: there is no ad network here, so no ad is ever ready,
// unless a test loads one with its own call (Load); Show then plays it at once.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool ready;
        public static bool isShowing => false;  // an ad plays at once, so none is showing when asked
        public static void Initialize(string gameId) { }
        public static bool IsReady() => ready;
        public static void Load(string placementId) => ready = true;
        public static void Show() => ready = false;
    }
}
