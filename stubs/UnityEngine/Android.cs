// Part of the stand-in for the Unity engine: AndroidJavaClass and AndroidJavaObject. No Java runs here: a class
// marked [AndroidJavaStandIn("java.class.Name")] in the loaded assemblies stands for that Java class, and calls,
// fields and properties go to its members by reflection (static ones for the class, an instance's for an
// object). Without a stand-in nothing happens and defaults come back (an object asked for is an empty one).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AndroidJavaStandInAttribute : Attribute
    {
        public readonly string className;
        public AndroidJavaStandInAttribute(string className) { this.className = className; }
    }

    public static class AndroidJNIHelper
    {
        public static bool debug;
    }

    public class AndroidJavaObject : IDisposable
    {
        static Dictionary<string, Type> standIns;
        readonly Type type;
        readonly object instance;
        internal AndroidJavaObject(Type type, object instance) { this.type = type; this.instance = instance; }
        public AndroidJavaObject(string className, params object[] args) : this(StandIn(className), null)
        {
            if (type != null) instance = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        internal static Type StandIn(string className)
        {
            if (standIns == null)
            {
                standIns = new Dictionary<string, Type>();
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = assembly.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (var t in types)
                        if (t != null && t.GetCustomAttribute<AndroidJavaStandInAttribute>() is AndroidJavaStandInAttribute a) standIns[a.className] = t;
                }
            }
            return standIns.TryGetValue(className, out var found) ? found : null;
        }

        // One member of the stand-in by name: a method (invoke), or a field or property (get or set).
        internal object Member(string name, BindingFlags kind, object[] args, bool isStatic)
        {
            if (type == null || (!isStatic && instance == null)) return null;
            var flags = kind | BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.DoNotWrapExceptions;
            return type.InvokeMember(name, flags, null, isStatic ? null : instance, args);
        }
        internal static T Result<T>(object value)
        {
            if (typeof(T) != typeof(AndroidJavaObject)) return value == null ? default(T) : (T)value;
            if (value == null) return (T)(object)new AndroidJavaObject((Type)null, null);
            return (T)(object)(value as AndroidJavaObject ?? new AndroidJavaObject(value.GetType(), value));
        }
        const BindingFlags Read = BindingFlags.GetField | BindingFlags.GetProperty, Write = BindingFlags.SetField | BindingFlags.SetProperty;
        bool IsClass { get { return this is AndroidJavaClass; } }

        public void Call(string methodName, params object[] args) { Member(methodName, BindingFlags.InvokeMethod, args, IsClass); }
        public T Call<T>(string methodName, params object[] args) { return Result<T>(Member(methodName, BindingFlags.InvokeMethod, args, IsClass)); }
        public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(Member(methodName, BindingFlags.InvokeMethod, args, true)); }
        public T Get<T>(string fieldName) { return Result<T>(Member(fieldName, Read, null, IsClass)); }
        public void Set<T>(string fieldName, T val) { Member(fieldName, Write, new object[] { val }, IsClass); }
        public T GetStatic<T>(string fieldName) { return Result<T>(Member(fieldName, Read, null, true)); }
        public void SetStatic<T>(string fieldName, T val) { Member(fieldName, Write, new object[] { val }, true); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(StandIn(className), null) { }
    }
}
