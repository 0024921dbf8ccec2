// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the game's
// Android activity behind "com.unity3d.player.UnityPlayer".currentActivity. Each call is printed and
// recorded. The video ad, when it ends, sends TipsSuccess to the purchase receiver. The store
// answers unpaid: a purchase brings nothing back unless a test's own call set it paid.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        /// <summary>Unity releases the Java reference here; the stand-in holds none.</summary>
        public void Dispose()
        {
        }

        public void Call(string methodName, params object[] args)
        {
            AndroidActivity.Call(methodName, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity")
                throw new System.InvalidOperationException("no static field " + fieldName + " in " + className);
            return new T();
        }
    }

    public static class AndroidActivity
    {
        static bool storePaid;
        static readonly List<string> calls = new List<string>();

        /// <summary>What the activity was asked, in order, e.g. "showExit" or "buy(1)".</summary>
        public static IReadOnlyList<string> Calls { get { return calls; } }

        /// <summary>For tests only: the store answers paid from now on.</summary>
        public static void SetStorePaid(bool paid)
        {
            storePaid = paid;
        }

        internal static void Reset()
        {
            storePaid = false;
            calls.Clear();
        }

        internal static void Call(string method, object[] args)
        {
            string call = method + (args.Length == 0 ? "" : "(" + string.Join(", ", args) + ")");
            calls.Add(call);
            Driver.Print("activity: " + call);
            if (method == "showVideoAD")
                Engine.endOfFrame.Add(() => SendToReceiver("TipsSuccess", null));
            else if (method == "buy" && storePaid)
                Engine.endOfFrame.Add(() => SendToReceiver("Success", args[0].ToString()));
        }

        /// <summary>The purchase receiver is the object that holds the game's "success" script.</summary>
        static void SendToReceiver(string message, string value)
        {
            foreach (GameObject go in Engine.objects.Where(o => o.IsLive && o.components.Any(c => c.GetType().Name == "success")).ToList())
                go.SendMessage(message, value);
        }
    }
}
