// Stands in for com.unity3d.player.UnityPlayer (Unity's Android player: the activity and Java -> Unity messages).
namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static object currentActivity = new object();

        public static void UnitySendMessage(string obj, string method, string arg)
        {
            UnityEngine.GameObject.Find(obj).SendMessage(method, arg);
        }
    }
}
