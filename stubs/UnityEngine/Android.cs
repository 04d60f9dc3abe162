// Stand-in for the Unity engine's Android bridge and the phone's payment SDK behind it. Off the phone the
// bridge throws; a getter answers the environment variable SDK_<name> where it is set. An order is always
// answered unpaid (OrderBack "0,<id>" on the next frame), unless a test itself sets AnswerPaid.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Only a test's own call may make the SDK answer an order as paid.</summary>
        public static bool AnswerPaid;
        /// <summary>The object the phone's UnitySendMessage answers.</summary>
        const string Receiver = "Client";

        public T Call<T>(string method, params object[] args)
        {
            string value = Environment.GetEnvironmentVariable("SDK_" + method);
            if (value == null) throw new InvalidOperationException("java.lang.NoSuchMethodError: " + method + " (not on a phone)");
            return (T)Convert.ChangeType(value, typeof(T));
        }

        public void Call(string method, params object[] args)
        {
            if (method == "Order")
            {
                string answer = (AnswerPaid ? "1," : "0,") + args[0];
                PlayerLoop.OnNextFrame(() => PlayerLoop.SendMessage(Receiver, "OrderBack", answer));
            }
            else if (method == "Exchange")
                PlayerLoop.OnNextFrame(() => PlayerLoop.SendMessage(Receiver, "ExchangeBack", "992"));
            else if (method != "MoreGame")
                throw new InvalidOperationException("java.lang.NoSuchMethodError: " + method + " (not on a phone)");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string m_ClassName;
        public AndroidJavaClass(string className) { m_ClassName = className; }

        public T GetStatic<T>(string field)
        {
            if (m_ClassName == "com.unity3d.player.UnityPlayer" && field == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject();
            throw new InvalidOperationException("java.lang.NoSuchFieldError: " + field);
        }
    }
}
