// Stands in for com.cowboy.interact.AndroidInteract, the game's own Android side: analytics, small full-screen ad, feature view, video ads.
using UnityEngine;

namespace com.cowboy.interact
{
    public static class AndroidInteract
    {
        public static bool fullScreenSmallShowing;
        public static bool fakeLoading = true;

        public static void logEvent(string name, int value)
        {
            Debug.Log("Flurry event " + name + " " + value);
        }

        public static void showFullScreenSmall()
        {
            fullScreenSmallShowing = true;
            Debug.Log("AndroidInteract.showFullScreenSmall");
        }

        public static void hideFullScreenSmall()
        {
            fullScreenSmallShowing = false;
        }

        public static bool isFullScreenSmallShowing()
        {
            return fullScreenSmallShowing;
        }

        public static void showFeatureView(string pos)
        {
            Debug.Log("AndroidInteract.showFeatureView " + pos);
        }

        public static void hideFeatureView()
        {
        }

        public static void disableFakeLoading()
        {
            fakeLoading = false;
        }

        public static bool isVideoReady()
        {
            return true;
        }
    }
}
