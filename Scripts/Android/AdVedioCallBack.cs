/*
 * Receives video-ad results, runs at most one pending reward callback per completed view and then
 * drops both callbacks. It also hosts the reward handlers that add gems, gold or blood through
 * GameDataSave and refresh the UI. A named coroutine delays full-screen ads, and every LateUpdate
 * asks Adunion4Unity whether a touch hit the video icon, starting that icon's video if so.
 * Adunion4Unity.Init creates its persistent GameObject, and Awake records startTime for
 * getRunTime.
 */
using UnityEngine;
using System;
using System.Collections;

public class AdVedioCallBack : MonoBehaviour
{
    #region CallBackCS
    static AdVedioCallBack mInstance;
    public static AdVedioCallBack Instance
    {
        get { return mInstance; }
    }
    public static long startTime;
    private void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        // Adunion4Unity.Instance is already assigned when Init adds this component, so this call
        // reuses that object rather than running Init again.
        SetStartTime();
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            var rs = int.Parse(result);
            // Any other integer, or an empty result, grants nothing.
            if (rs == 1)
            {
                Debug.Log("+++AdVedioCallBack");

                // The delegate-typed callback wins; the int action runs only when it is unset.
                if (callback != null)
                {
                    callback();
                }
                else if (callback_Int != null)
                {
                    callback_Int(1);
                }
            }
        }
        // Cleared on every result, so each SetCallback grants at most one reward.
        callback = null;
        callback_Int = null;
    }
    #endregion


    //暂停广告
    #region PauseAd

    BillingManager.PlayUnityAdsSuccess callback; 
    System.Action<int> callback_Int;
    public void SetCallback(BillingManager.PlayUnityAdsSuccess action)
    {
        callback = action;
    }

    public void SetCallback(System.Action<int> action)
    {
        callback_Int = action;
    }


    IEnumerator IEShowDelay(string adNumber)
    {
        Debug.Log("+++ IEnumerator IEShowDelay()");
        float t = 0.0f;

        // Ad "11" waits 5 s and every other ad 0.3 s; realtimeSinceStartup keeps the wait
        // independent of Time.timeScale.
        if (adNumber == "11")
        {
            t = 5.0f;
        }
        else
        {
            t = 0.3f;
        }

        var endTime = Time.realtimeSinceStartup + t;
        while (Time.realtimeSinceStartup < endTime)
        {
            yield return 0;
        }

        Adunion4Unity.Instance.ShowFullScreenAd(adNumber);
        Debug.Log("+++ Show Delay Ad after " + t + " seconds");
    }

    public void ShowDelayFullScreen(string adNumber)
    {
        // Stops any pending delay first, so only the latest request shows.
        CancelPauseAd();
        Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");
        // Started by name because StopCoroutine with a string only stops coroutines started that
        // way.
        StartCoroutine("IEShowDelay", adNumber);
    }

    public void CancelPauseAd()
    {
        Debug.Log("+++ void CancelPauseAd()");

        StopCoroutine("IEShowDelay");
    }
    #endregion
    
    public void LateUpdate()
    {
        if (Adunion4Unity.Instance.CheckInVideoIconArea())
        {
            Adunion4Unity.Instance.ShowVideoAd(Adunion4Unity.Instance.curADPosition);
        }
    }

    public void SetStartTime()
    {
        startTime = Adunion4Unity.Instance.getFakeServerTime();
    }

    public void SetVideoBtnText()
    {
        // Only the text "x100" is changed; any other label text is left as is.
        var label = GameObject.Find("L_Num");
        UILabel uil = label.GetComponent<UILabel>();
        if (uil.text.Equals("x100"))
        {
            uil.text = "x1000";
        }
    }

    public void VideoCallBackGem(int id)
    {
        // The id argument is ignored; 20 gems are added and saved, and the money display is
        // refreshed.
        Adunion4Unity.Instance.ShowVideoRewardDlg(20);
        GameDataSave.AddGem(20);
        GameDataSave.SaveGem(GameDataSave.Gem);
        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
    }



    public void VideoCallBackGold(int id)
    {
        Adunion4Unity.Instance.ShowVideoRewardDlg_Gold(1000);
        GameDataSave.AddGold(1000);
        GameDataSave.SaveGold(GameDataSave.Gold);
        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
    }


    public void VideoCallBackBlood(int id)
    {
        GameDataSave.MinBloodCurNum++;

        UI_Manage.GetInstance().uiPlayingUICreator.CheckBloodHints();

        MonoInstance<UI_Shop>.instance.uiSupply.UpdateState(SupplyType.Blood, 0);
    }

    //增加血量
    public void VideoCallBackBigBlood(int id)
    {
        GameDataSave.MaxBloodCurNum++;
        UI_Manage.GetInstance().uiPlayingUICreator.CheckBloodHints();

        MonoInstance<UI_Shop>.instance.uiSupply.UpdateState(SupplyType.Blood, 1);
    }

    //增加血量
    public void VideoCallBackBloodMain(int id)
    {
        GameDataSave.MinBloodCurNum++;
        // Clamped to the maximum, e.g. current 3 with max 3 stays 3 after the increment.
        GameDataSave.MinBloodCurNum = Mathf.Min(GameDataSave.MinBloodCurNum, GameDataSave.MinBloodMaxNum);
        UI_PlayingUI_BloodAdd.instance.AddBlood();
    }

    //增加大血条
    public void VideoCallBackBloodBigMain(int id)
    {
        GameDataSave.MaxBloodCurNum++;
		GameDataSave.MaxBloodCurNum = Mathf.Min(GameDataSave.MaxBloodCurNum, GameDataSave.MaxBloodMaxNum);
        UI_PlayingUI_BloodAdd.instance.AddBloodBig();
    }

}
