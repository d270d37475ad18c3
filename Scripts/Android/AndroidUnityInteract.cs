/*
 * Bridges the game to the Android platform for analytics events, full-screen and feature-view ads,
 * rewarded videos and server time. Most calls go through one cached AndroidJavaClass and invoke
 * its static methods by name; the ad, run-time and server-time calls go through Adunion4Unity
 * instead. Server time is kept as the seconds last received plus the real time they arrived, and
 * later reads add the real seconds elapsed since. The moment of the last small full-screen ad is
 * remembered so CanShowFullScreen can demand a 30-second gap, and a "NoAds" PlayerPrefs flag
 * suppresses these ads.
 */
using UnityEngine;

public static class AndroidUnityInteract
{
    /// <summary>
    /// FlurryTouched sends the member's name as the event name, so renaming a member changes what
    /// gets logged; the member's numeric value is never sent.
    /// </summary>
    public enum FlurryType
    {
        dart_game_play, dart_game_result,
        blackjack_game_play, blackjack_game_win, blackjack_game_lose, blackjack_game_insurance, blackjack_game_push,
        guide_1_enter_game, guide_2_press_start, guide_8_buy_shotgun,
        LTO_show,
        main_quest_giveup, side_quest_giveup, main_quest_lose, side_quest_lose,
        gun_buy, knife_buy, clothes_buy, ammo_buy, horse_buy, chest_buy
    }

    public enum FeatureViewPosType { MIDDLE }

    static AndroidJavaClass mInteractClass;
    /// <summary>
    /// Created on first use and cached, so every later call reuses the same Java class handle.
    /// </summary>
    static AndroidJavaClass InteractClass
    {
        get
        {
            if (mInteractClass == null)
                mInteractClass = new AndroidJavaClass("com.cowboy.interact.AndroidInteract");
            return mInteractClass;
        }
    }

    static long mServeTime;             // server seconds since 1970, 0 = not received
    static float mServeTimeReceived;    // realtimeSinceStartup when received
    /// <summary>
    /// Starts far in the past so that, right after launch, GetShowFullScreenLastTimeDuration is at
    /// least 1000 seconds and the 30-second gap in CanShowFullScreen is already met.
    /// </summary>
    static float mLastFullScreenTime = -1000f;

    public static void FlurryTouched(FlurryType type, int value = 1)
    {
        Debug.Log("+++ FlurryTouched: " + type + " " + value);
        InteractClass.CallStatic("logEvent", type.ToString(), value);
    }

    #region ServeTime
    public static void ResetServeTime()
    {
        // With no network the method returns early and keeps whatever time was set before (0 if
        // none, which GetServeTime reports as not received).
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("+++ ResetServeTime: no network");
            return;
        }
        SetServeTime(Adunion4Unity.Instance.getFakeServerTime());
    }

    public static void SetServeTime(long seconds)
    {
        mServeTime = seconds;
        // The arrival moment is kept so GetServeTime can advance the value by real elapsed
        // seconds, which keep counting when Time.timeScale is 0.
        mServeTimeReceived = Time.realtimeSinceStartup;
    }

    public static long GetServeTime()
    {
        if (mServeTime == 0)
            return 0;
        // Example: set to 1000 at realtime 50.0, read at 62.7, gives 1000 + (long)12.7 = 1012; the
        // fraction is cut off.
        return mServeTime + (long)(Time.realtimeSinceStartup - mServeTimeReceived);
    }

    public static float GetCurrentRunTime()
    {
        return Adunion4Unity.Instance.getRunTime();
    }
    #endregion

    #region FullScreen
    public static void showFullScreenSmall()
    {
        // A "NoAds" value of 1 skips the ad and also leaves mLastFullScreenTime unchanged.
        if (PlayerPrefs.GetInt("NoAds", 0) == 1)
        {
            Debug.Log("adFree: FullScreenSmall");
            return;
        }
        // Recorded before the platform call, so the 30-second wait counts from the request.
        mLastFullScreenTime = Time.realtimeSinceStartup;
        InteractClass.CallStatic("showFullScreenSmall");
    }

    public static void hideFullScreenSmall()
    {
        InteractClass.CallStatic("hideFullScreenSmall");
    }

    public static bool isFullScreenSmallShowing()
    {
        return InteractClass.CallStatic<bool>("isFullScreenSmallShowing");
    }

    public static bool CanShowFullScreen()
    {
        // Example: an ad shown at realtime 100 makes this false until 130; any NoAds value other
        // than 0 makes it false.
        return PlayerPrefs.GetInt("NoAds", 0) == 0 && GetShowFullScreenLastTimeDuration() >= 30f;
    }

    public static float GetShowFullScreenLastTimeDuration()
    {
        return Time.realtimeSinceStartup - mLastFullScreenTime;
    }
    #endregion

    public static void showFeatureView(FeatureViewPosType pos)
    {
        // The position is sent as its member name, e.g. "MIDDLE".
        InteractClass.CallStatic("showFeatureView", pos.ToString());
    }

    public static void hideFeatureView()
    {
        InteractClass.CallStatic("hideFeatureView");
    }

    public static void disableFakeLoading()
    {
        InteractClass.CallStatic("disableFakeLoading");
    }

    #region UnityAds
    public static bool IsUnityAdsReady()
    {
        return InteractClass.CallStatic<bool>("isVideoReady");
    }

    public static void ShowUnityAds(BillingManager.PlayUnityAdsSuccess onSuccess)
    {
        Adunion4Unity ad = Adunion4Unity.Instance;
        // The success callback is registered before ShowVideoAd is called, so it is already set
        // when the video starts.
        AdVedioCallBack.Instance.SetCallback(onSuccess);
        ad.ShowVideoAd(ad.curADPosition);
    }
    #endregion
}
