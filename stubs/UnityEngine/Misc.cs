// Stands in for Unity's small services: Debug (to standard error), Application, SystemInfo, Screen,
// LayerMask, the script attributes, and the phone's Java side (AndroidJavaClass/AndroidJavaObject),
// whose current activity logs each call and answers the store's Pay as unpaid.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
        public static void Log(object message) { Console.Error.WriteLine(Text(message)); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + Text(message)); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + Text(message)); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string mPersistentDataPath;

        // UNITY_PERSISTENT_DATA_PATH if set, else "persistent" beside the game assembly.
        public static string persistentDataPath
        {
            get
            {
                return mPersistentDataPath ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(AppContext.BaseDirectory, "persistent");
            }
            // Unity's persistentDataPath is read-only; here a value set wins over the environment
            // variable and the default folder.
            set { mPersistentDataPath = value; }
        }

        /// <summary>
        /// Both values are fixed here; Unity's isPlaying is false in the editor outside play mode,
        /// and internetReachability reports the device's actual connection, including NotReachable.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
    }

    public static class SystemInfo
    {
        static string id;

        // Stable for this machine: a hash of /etc/machine-id, or of the machine name.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id != null) return id;
                string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                id = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
                return id;
            }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        // Unity's built-in layers; any other name is -1.
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
                default: return -1;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        /// <summary>
        /// No Java field is read here: asking for an AndroidJavaObject gives a new logging object
        /// named class.field, and any other type gives its default value.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);
        }

        // Logs the call. The store answers Pay unpaid ("0"), next frame, through the object named
        // SDKManager, as the Java side's UnitySendMessage would.
        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaObject " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName != "Pay") return;
            PlayerLoop.Post(() =>
            {
                Debug.Log("Store: Pay answered unpaid");
                GameObject go = GameObject.Find("SDKManager");
                if (go != null) go.SendMessage("OnPayCallBackByJava", new string[] { "0" });
            });
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
