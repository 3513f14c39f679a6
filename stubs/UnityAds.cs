// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): no ad network here; a video ad
// "shows" as a line on standard output once the plug-in is initialised.
using UnityEngine;

namespace UnityEngine.Advertisements {

    public static class Advertisement {
        public static bool isSupported = true;
        public static bool isInitialized;

        public static void Initialize(string gameId, bool testMode) { isInitialized = true; }

        public static bool isReady() { return isInitialized; }

        public static void Show() { Debug.Log("Unity Ads: a video ad showed"); }
    }
}
