// Stands in for edccom.mostold.PayLikeOldst, the pay SDK: every charge answers unpaid unless a test set AnswerNextPaid().
using com.unity3d.player;
using UnityEngine;

namespace edccom.mostold
{
    public static class PayLikeOldst
    {
        public static string handleName;
        static bool answerPaid;

        public static void onCreate(object activity)
        {
            Debug.Log("PayLikeOldst.onCreate");
        }

        public static void setHandleName(string name)
        {
            handleName = name;
        }

        public static void doCharge(int payid)
        {
            doCharge(payid, "");
        }

        // Answers "<code>,<payid>,<payStr>" to the handle's handleResult: 1 = paid, 0 = not paid.
        public static void doCharge(int payid, string payStr)
        {
            string code = answerPaid ? "1" : "0";
            answerPaid = false;
            Debug.Log("PayLikeOldst.doCharge " + payid + " -> " + code);
            UnityPlayer.UnitySendMessage(handleName, "handleResult", code + "," + payid + "," + payStr);
        }

        // Test only: the next charge answers paid.
        public static void AnswerNextPaid()
        {
            answerPaid = true;
        }
    }
}
