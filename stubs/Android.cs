// Stand-in for the Android device behind Unity's AndroidJavaClass and AndroidJavaObject. Only
// UnityPlayer.currentActivity, ContextCompat.checkSelfPermission (0 for a permission the device's
// user granted, -1 otherwise) and the activity's startActivity (prints the intent) are modelled;
// any other call is only remembered on the object, and an object it returns stands for that call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string description;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            description = className + "(" + string.Join(", ", args) + ")";
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity" && this == AndroidJavaClass.activity)
            {
                Console.WriteLine("[device] startActivity " + args[0]);
                return;
            }
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Result<T>(description + "." + methodName, args);
        }

        internal static T Result<T>(string call, object[] args)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(call, args) : default(T);
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return description + (calls.Count > 0 ? " " + string.Join(" ", calls) : "");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// The permissions that the device's user has granted; none at first.
        /// </summary>
        public static readonly HashSet<string> granted = new HashSet<string>();
        internal static readonly AndroidJavaObject activity = new AndroidJavaObject("android.app.Activity");
        readonly string className;

        public AndroidJavaClass(string className) : base(className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            return className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? (T)(object)activity : default(T);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className.EndsWith(".ContextCompat") && methodName == "checkSelfPermission")
            {
                return (T)(object)(granted.Contains((string)args[1]) ? 0 : -1);
            }
            return Result<T>(className + "." + methodName, args);
        }
    }
}
