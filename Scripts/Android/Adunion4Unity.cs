/*
 * Wraps the Android ad and pay Java classes behind a lazily created singleton. The first Instance
 * access runs Init, which initializes both Java classes with the current Unity activity. Init also
 * creates the persistent AdVedioCallBack and AdPayCallback objects and hands their names to the
 * Java side. Other methods forward ad, pay, dialog and video-icon requests through CallStatic;
 * full-screen ads are skipped once PlayerPrefs NoAds is 1, which AdPayCallback sets after a
 * purchase. Each video-icon method records its position for the LateUpdate touch check and
 * installs the matching reward callback, while static menu flags decide which icons appear.
 */
using UnityEngine;

public class Adunion4Unity
{
    #region Singleton
    public static Adunion4Unity Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Assigned before Init so that Instance calls made during Init, such as from
                // AdVedioCallBack.Awake, return this object instead of building another.
                mInstance = new Adunion4Unity();
                mInstance.Init();
            }
            return mInstance;
        }
    }
    static Adunion4Unity mInstance;
    #endregion

    AndroidJavaClass mAndroidAdClass;
    AndroidJavaClass mAndroidPayClass;
    AndroidJavaObject mActivity;

    private readonly string AdndroidAdPackageName;
    private readonly string UnityPlayerName;
    private readonly string AndroidPayClassName;
    
    public Adunion4Unity():base()
    {
        AdndroidAdPackageName = "com.oldaimport.AriLienOld";
        UnityPlayerName = "com.unity3d.player.UnityPlayer";
        AndroidPayClassName = "edccom.mostold.PayLikeOldst";
        // Default position until a ShowVideoIcon call replaces it.
        curADPosition = "30";
    }

    void Init()
    {
        if (mAndroidAdClass == null)
            mAndroidAdClass = new AndroidJavaClass(AdndroidAdPackageName);
        
        if(mAndroidPayClass == null)
			mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);

        if (mActivity == null)
        {
            // The UnityPlayer class wrapper is disposed after reading currentActivity; the
            // activity reference is kept for later calls.
            using (AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerName))
            {
                mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
        if (mAndroidAdClass != null && mActivity != null)
            mAndroidAdClass.CallStatic("init", mActivity);
		
		if (mAndroidPayClass != null && mActivity != null)
			mAndroidPayClass.CallStatic("onCreate", mActivity);

        GameObject reward = new GameObject();
        reward.name = "AdVedioCallBack";
        // The handle name is sent before AddComponent; AddComponent runs Awake at once, which sets
        // AdVedioCallBack.Instance before the icon methods need it.
        SetHandleName(reward.name);
        reward.AddComponent<AdVedioCallBack>();

        GameObject payobj = new GameObject();
        payobj.name = "PayCallback";
        if (mAndroidPayClass != null)
            mAndroidPayClass.CallStatic("setHandleName", payobj.name);
        payobj.AddComponent<AdPayCallback>();
    }
    
    void SetHandleName(string name)
    {
        mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
    }

    public void ShowBanner(string position)
    {
         if (PlayerPrefs.GetInt("NoAds", 0) == 0)
			Debug.Log("+++ ShowBanner: " + position);
    }

    public void CloseBanner()
    {
        Debug.Log("+++ CloseBanner: ");
    }
    
    public void ShowFullScreenAd(string type)
    {
        // Only full-screen ads check NoAds; ShowVideoAd has no such check.
        if (PlayerPrefs.GetInt("NoAds", 0) == 1)
        {
            Debug.Log("adFree:" + type);
        }
        else
        {
            Debug.Log("+++ ShowFullScreenAd: " + type);
            mAndroidAdClass.CallStatic("showFullAd", mActivity, type);
        }
    }

    public void ShowVideoAd(string type)
    {
        Debug.Log("+++ ShowVideoAd: " + type);
        mAndroidAdClass.CallStatic("showVideo", mActivity, type);
    }

    public void MoreGame()
    {
        Debug.Log("+++ MoreGame: ");
    }
    public void ExitGame()
    {
        if (mAndroidAdClass != null)
        {
            Debug.Log("+++ ExitGame: ");
            mAndroidAdClass.CallStatic("showExitDialog", mActivity, "Are you sure exit game?");
        }
    }
    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        // Passes only the message, without the activity.
        mAndroidAdClass.CallStatic("showAlertDialog", msg);
    }
    public void Pay(int payid)
    {
    	if(mAndroidPayClass != null)
		{
			Debug.Log("+++ pay id: " + payid);
			// This call returns nothing, so purchase results are not read here.
			mAndroidPayClass.CallStatic("doCharge", payid);
		}
	}

    public void Pay(int payid, string payStr)
    {
        if (mAndroidPayClass != null)
        {
            Debug.Log("+++ pay id: " + payid);
            Debug.Log("+++ pay Str: " + payStr);
            mAndroidPayClass.CallStatic("doCharge", payid, payStr);
        }
    }

    #region CallBack
    public void ShowVideoRewardDlg(int gem)
    {
        string info = string.Format("Congratulations! Get Reward, Diamond: {0}", gem);
        Toast(info);
    }

    public void ShowVideoRewardDlg_Gold(int gold)
    {
        string info = string.Format("Congratulations! Get Reward, Gold: {0}", gold);
        Toast(info);
    }

    #endregion
    


    #region VideoIcon
    /// <summary>
    /// Gates CheckInVideoIconArea, so no Java hit test runs while the icon is hidden.
    /// </summary>
    bool isShowVideoIcon;
    public string curADPosition;

    public void ShowVideoIcon(string imgName, string position, int x, int y,int w,int h,bool animation)
    {
        isShowVideoIcon = true;
        curADPosition = position;
        mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
    }

    public void HiddenVideoIcon()
    {
        isShowVideoIcon = false;
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }

    public void ShowVideoIcon()
    {
        // Fixed image, position and rectangle; SetCallback replaces any reward still pending from
        // an earlier icon.
        ShowVideoIcon("p35", "35", 34, 98, 150, 100, true);
        //回调
        AdVedioCallBack.Instance.SetCallback(UI_Shop_BoxInfo.instance.VideoCallBack);
    }

    public void ShowVideoIcon2()
    {
        // The gold icon is offered only outside the main menu.
        if (!IsMainMenu)
        {
            ShowVideoIcon("p36", "36", 70, 10, 110, 120, true);
            AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoCallBackGold);
        }
    }

    public void ShowVideoIcon4()
    {
        ShowVideoIcon("p38", "38", 97, 70, 196, 350, false);
        //回调
        AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoCallBackGold);
    }
    public void ShowVideoIcon3()
    {
        ShowVideoIcon("p37", "37", 97, 70, 196, 350, true);
        //回调
        AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoCallBackGem);
    }

    public bool CheckInVideoIconArea()
    {
        if (!isShowVideoIcon)
        {
            return false;
        }

        // Only the first touch on its Began frame counts, so a held finger triggers once; Unity
        // touch coordinates are pixels from the bottom-left and are passed unchanged to the Java
        // hit test.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            var x = Input.GetTouch(0).position.x;
            var y = Input.GetTouch(0).position.y;
            var flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);

            Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y +"flag: "+ flag);
            return flag;
        }

        return false;
    }


    #endregion

    public static bool needVideoIcon;
    public static bool needVideoIcon2;
    /// <summary>
    /// Whole seconds between the local DateTime.Now and the 1970 epoch; a tick is 100 ns, so
    /// 900,000,000 ticks become 90 seconds. No server is queried.
    /// </summary>
    public long getFakeServerTime()
    {
        System.DateTime dt1970 = new System.DateTime(1970, 1, 1);

        var c = System.DateTime.Now - dt1970;
        return c.Ticks / 10000000;
    }

    //计算游戏使用时间
    public long getRunTime()
    {
        // Seconds elapsed since AdVedioCallBack.Awake stored startTime.
        return getFakeServerTime() - AdVedioCallBack.startTime;
    }

    public void CheckObj(GameObject obj)
    {
    }

    static bool isMainMenu;
    static bool isSpecialActive;
    static bool isDailyActive;

    public static bool IsMainMenu
    {
        get
        {
            return isMainMenu;
        }

        set
        {
            isMainMenu = value;
        }
    }

    public void showMainMenuIcon()
    {
        // The title icon appears only in the main menu while neither IsDailyActive nor
        // IsSpecialActive is set.
        if (IsMainMenu && !IsDailyActive && !IsSpecialActive)
            ShowVideoIcon("mainTitle", "100000", 50, 30,512,256, false);
    }

    public void LogGoChildName(GameObject go)
    {

        // Includes go's own Transform and skips inactive descendants, so only active objects are
        // listed or hidden.
        Transform[] ts = go.GetComponentsInChildren<Transform>();

        string info = "+++ GameObject " + go.name + " has childs as follow: ";
        foreach (Transform t in ts)
        {
            info += "\n"+ t.name;
            // Any listed object named S_Title is deactivated as a side effect of logging.
            if(t.gameObject.name == "S_Title")
                t.gameObject.SetActive(false);

        }
        Debug.Log(info);
    }

    public static bool IsSpecialActive
    {
        get
        {
            return isSpecialActive;
        }

        set
        {
            isSpecialActive = value;
        }
    }

    public static bool IsDailyActive
    {
        get
        {
            return isDailyActive;
        }

        set
        {
            isDailyActive = value;
        }
    }

    public void sendMenuCallBack()
    {
        // Skipped silently if Init could not create the ad class.
        if (mAndroidAdClass != null)
            mAndroidAdClass.CallStatic("sendGameMenuCallBack");
    }
}
