// Plain stand-in for Android's Java classes as the Unity engine reaches them (Android is a host and
// is not rebuilt): an object keeps the calls made on it, and the current activity's startActivity
// prints what the intent it is handed carries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string mClassName;
        readonly List<string> mCalls = new List<string>();

        public AndroidJavaObject(string className, params object[] args) { mClassName = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T self ? self : default;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity")
            {
                Console.WriteLine($"{mClassName}.startActivity: {string.Join("; ", ((AndroidJavaObject)args[0]).mCalls)}");
                return;
            }
            mCalls.Add($"{methodName}({string.Join(", ", args)})");
        }

        // A static field is named by its class and field name.
        public T GetStatic<T>(string fieldName) => (T)(typeof(T) == typeof(string) ? (object)$"{mClassName}.{fieldName}" : new AndroidJavaObject($"{mClassName}.{fieldName}"));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
