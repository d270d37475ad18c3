/*
 * Receives purchase results as comma-separated text, marks the player ad-free for most pay ids and
 * fires a one-shot string callback; Adunion4Unity.Init creates its GameObject and registers that
 * object's name with the Java pay class.
 */
using UnityEngine;

public class AdPayCallback : MonoBehaviour
{
    #region CallBackCS
    static AdPayCallback mInstance;
    public static AdPayCallback Instance
    {
        get { return mInstance; }
    }

    private void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    //IAPCallback
    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: "+ result);
        if (!string.IsNullOrEmpty(result))
        {
            // Read as status,payId,payStr: "1,3,x" stores NoAds=1, because 3 is neither 0 nor 6,
            // and hands "x" to the callback.
            string[] rs = result.Split(',');
            if (rs[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payid : " + rs[1]);
                Debug.Log("+++AdPayCallback payStr : " + rs[2]);
                CheckADFree(int.Parse(rs[1]));

                if (callback_Str != null)
                {
                    callback_Str(rs[2]);
                    // Cleared after use, so each purchase needs a new SetCallback.
                    callback_Str = null;
                }
            }
        }
    }

    System.Action<string> callback_Str;
    public void SetCallback(System.Action<string> action)
    {
        callback_Str = action;
    }

    public void CheckADFree(int payID)
    {
        if (!((payID == 0) || (payID == 6)))
        {
            PlayerPrefs.SetInt("NoAds", 1);
        }
    }
    #endregion 
}
