// Stands in for com.oldaimport.AriLienOld, the ad SDK: full-screen ads, rewarded videos, video icons, dialogs.
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

namespace com.oldaimport
{
    public static class AriLienOld
    {
        public static string handleName;
        public static List<string> shownFullAds = new List<string>();
        public static List<string> shownVideos = new List<string>();
        public static string lastAlert;
        public static string exitDialog;
        public static string videoIconName;     // null = no icon
        static float iconLeft, iconTop, iconWidth, iconHeight;

        public static void init(object activity)
        {
            Debug.Log("AriLienOld.init");
        }

        public static void setHandleName(object activity, string name)
        {
            handleName = name;
        }

        public static void showFullAd(object activity, string type)
        {
            shownFullAds.Add(type);
            Debug.Log("AriLienOld.showFullAd " + type);
        }

        // The player watches the whole video: the SDK reports it to its handle object.
        public static void showVideo(object activity, string type)
        {
            shownVideos.Add(type);
            Debug.Log("AriLienOld.showVideo " + type);
            UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
        }

        public static void showExitDialog(object activity, string msg)
        {
            exitDialog = msg;
            Debug.Log("AriLienOld.showExitDialog " + msg);
        }

        public static void showAlertDialog(string msg)
        {
            lastAlert = msg;
            Debug.Log("AriLienOld.showAlertDialog " + msg);
        }

        // x, y: place of the icon in percent of the free screen room (0 = left / top, 100 = right / bottom); w, h: pixels.
        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
            videoIconName = imgName;
            iconWidth = w;
            iconHeight = h;
            iconLeft = x / 100f * (Screen.width - w);
            iconTop = y / 100f * (Screen.height - h);
            Debug.Log("AriLienOld.showVideoIcon " + imgName + " at " + iconLeft + "," + iconTop + " " + w + "x" + h);
        }

        public static void hiddenVideoIcon()
        {
            videoIconName = null;
        }

        // x, y: Unity touch position (origin bottom-left).
        public static bool checkVideoIconClick(float x, float y)
        {
            float top = Screen.height - y;
            return videoIconName != null && x >= iconLeft && x <= iconLeft + iconWidth && top >= iconTop && top <= iconTop + iconHeight;
        }

        public static void sendGameMenuCallBack()
        {
            Debug.Log("AriLienOld.sendGameMenuCallBack");
        }
    }
}
