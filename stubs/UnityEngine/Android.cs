// Part of the stand-in for the Unity engine: AndroidJavaClass and AndroidJavaObject. No Java runs here: fields keep what is set, calls return defaults.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AndroidJNIHelper
    {
        public static bool debug;
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        internal AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T Get<T>(string fieldName) { return Read<T>(fields, fieldName, className); }
        public void Set<T>(string fieldName, T val) { fields[fieldName] = val; }
        public void Dispose() { }

        internal static T Read<T>(Dictionary<string, object> store, string fieldName, string owner)
        {
            if (store.TryGetValue(fieldName, out var v)) return (T)v;
            if (typeof(T) != typeof(AndroidJavaObject)) return default(T);
            var o = new AndroidJavaObject(owner + "." + fieldName);
            store[fieldName] = o;
            return (T)(object)o;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly Dictionary<string, Dictionary<string, object>> statics = new Dictionary<string, Dictionary<string, object>>();
        public AndroidJavaClass(string className) : base(className)
        {
            if (!statics.ContainsKey(className)) statics[className] = new Dictionary<string, object>();
        }
        public T GetStatic<T>(string fieldName) { return Read<T>(statics[className], fieldName, className); }
        public void SetStatic<T>(string fieldName, T val) { statics[className][fieldName] = val; }
    }
}
