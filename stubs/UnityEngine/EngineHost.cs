// Part of the stand-in for the Unity engine: the player loop that the host (stubs/Player) drives: frames in
// Unity's order, scene loads, the life cycle of MonoBehaviours, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Set by the host: builds the named scene's objects; false for a name it doesn't know.
        public static Func<string, bool> SceneBuilder;
        // Set by the host: the prefab of a Resources path, built in the asset scope (asked once per path).
        public static Func<string, GameObject> PrefabProvider;
        // Folder that Resources.Load/LoadAll read text assets from.
        public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static int assetScope, building;
        // Awoken behaviours in the order they woke; those made during a scene build wait in `held`.
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(), held = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal sealed class PendingInvoke { public MonoBehaviour owner; public string method; public double time; public float repeatRate; public int frame; }
        // Float times (WaitForSeconds(0.1f)) are met on the frame they stand for.
        const double Epsilon = 1e-6;

        // One frame in Unity's order.
        public static void Frame()
        {
            for (int n = Application.levelLoads.Count; n > 0; n--) Load(Application.levelLoads.Dequeue());
            WWW.CompleteInFlight();
            Time.frames++;
            for (bool again = true; again; )
            {
                again = false;
                foreach (var mb in behaviours.ToArray())
                    if (!mb.started && mb.onEnabled) { mb.started = again = true; Call(mb, "Start"); }
            }
            Each("Update");
            RunCoroutines(false);
            RunInvokes();
            Each("LateUpdate");
            GUI.BeginPass();
            Each("OnGUI");
            GUI.EndPass();
            RunCoroutines(true);
            Object.DestroyPending();
            Input.EndFrame();
        }

        // Loads the first scene.
        public static void Start(string scene)
        {
            Application.RequestLevel(scene, false);
            Frame();
        }

        // Destroys everything and clears all engine state; Time starts again at 0. For tests.
        public static void Reset()
        {
            foreach (var go in Object.allGameObjects.ToArray()) if (go.transform.parent == null) go.DestroyNow();
            foreach (var go in Object.allGameObjects.ToArray()) go.DestroyNow();
            foreach (var prefab in Resources.prefabs.Values) if (prefab != null) prefab.destroyed = true;
            Resources.prefabs.Clear();
            Object.pendingDestroy.Clear();
            Object.keptOnLoad.Clear();
            behaviours.Clear();
            held.Clear();
            coroutines.Clear();
            invokes.Clear();
            Application.levelLoads.Clear();
            Application.loadedLevelName = "";
            WWW.inFlight.Clear();
            PlayerPrefs.Forget();
            Input.Reset();
            GUI.BeginPass();
            GUI.EndPass();
            assetScope = building = 0;
            Time.frames = 0;
        }

        public static void Quit()
        {
            foreach (var mb in behaviours.ToArray()) if (!mb.destroyed) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // A level load: every root not kept by DontDestroyOnLoad is destroyed (unless additive), then the
        // host builds the scene with the life cycle held back, and Awake/OnEnable run in creation order.
        static void Load(Application.LevelLoad level)
        {
            if (!level.additive)
            {
                foreach (var go in Object.allGameObjects.ToArray())
                    if (go.transform.parent == null && !Object.keptOnLoad.Contains(go)) go.DestroyNow();
                Application.loadedLevelName = level.name;
            }
            building++;
            try
            {
                if (level.name != "Void" && !(SceneBuilder != null && SceneBuilder(level.name))) Debug.Log("scene " + level.name + ": empty");
            }
            catch (Exception e) { Debug.LogException(e); }
            finally { building--; }
            var woken = held.ToArray();
            held.Clear();
            foreach (var mb in woken) Wake(mb);
            level.operation.isDone = true;
        }

        // Awake once, then OnEnable if enabled, for a behaviour whose object is active in the scene.
        internal static void Wake(MonoBehaviour mb)
        {
            var go = mb.gameObject;
            if (go.isAsset || mb.dying || mb.destroyed || !go.activeInHierarchy) return;
            if (building > 0) { held.Add(mb); return; }
            if (!mb.awoken)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                Call(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.onEnabled && !mb.dying && !mb.destroyed && go.activeInHierarchy)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Enable(GameObject go)
        {
            if (go.isAsset) return;
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) Wake(mb);
            foreach (var child in go.transform.children.ToArray()) if (child.gameObject.activeSelf) Enable(child.gameObject);
        }

        // Deactivation: OnDisable, and the coroutines end (as in Unity; disabling a behaviour alone keeps them).
        internal static void Disable(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb) { Disable(mb); StopCoroutines(mb, co => true); }
            foreach (var child in go.transform.children.ToArray()) if (child.gameObject.activeSelf) Disable(child.gameObject);
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnabled) return;
            mb.onEnabled = false;
            Call(mb, "OnDisable");
        }

        internal static void Release(MonoBehaviour mb)
        {
            if (mb.awoken) Call(mb, "OnDestroy");
            StopCoroutines(mb, co => true);
            invokes.RemoveAll(i => i.owner == (object)mb);
            behaviours.Remove(mb);
        }

        static void Each(string callback)
        {
            foreach (var mb in behaviours.ToArray()) if (mb.started && mb.onEnabled) Call(mb, callback);
        }

        // Callbacks and messages by reflection, private ones included, looked up once per type and name:
        // [0] the method without parameters, [1] the one with one parameter (most derived first).
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static MethodInfo[] Methods(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            found = new MethodInfo[2];
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == name && n < 2 && found[n] == null && !m.IsGenericMethodDefinition) found[n] = m;
                }
            return methods[(type, name)] = found;
        }
        // The method a message with this value calls: the one-parameter form if the value fits it.
        internal static MethodInfo Method(Type type, string name, object value)
        {
            var found = Methods(type, name);
            var one = found[1];
            if (one != null && (value != null ? one.GetParameters()[0].ParameterType.IsInstanceOfType(value) : found[0] == null)) return one;
            return found[0];
        }

        internal static bool Message(MonoBehaviour mb, string name, object value)
        {
            var m = Method(mb.GetType(), name, value);
            if (m == null) return false;
            Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }

        static void Call(MonoBehaviour mb, string callback) { Call(mb, Methods(mb.GetType(), callback)[0], null); }
        static void Call(object target, MethodInfo m, object[] args)
        {
            if (m == null) return;
            try { m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // Coroutines: each runs at once to its first yield, then on as its yield allows.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy || owner.dying || owner.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine, methodName);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (var co in coroutines.ToArray())
                if (co.owner == (object)owner && which(co)) { co.done = true; coroutines.Remove(co); }
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                bool more;
                try { more = co.routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (co.done) return;
                if (!more) { Finish(co); return; }
                object y = co.routine.Current;
                if (y is IEnumerator nested) y = StartCoroutine(co.owner, nested, null);
                if (y is Coroutine inner && inner.done) continue;
                co.wait = y;
                co.waitFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.resumeAt = Time.now + w.seconds;
                return;
            }
        }

        // A coroutine that waits on this one goes on at once.
        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
            foreach (var waiting in coroutines.ToArray())
                if (waiting.wait == co && !waiting.done) { waiting.wait = null; Step(waiting); }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.wait is Coroutine || co.wait is WaitForEndOfFrame != endOfFrame) continue;
                if (!endOfFrame && !Ready(co)) continue;
                co.wait = null;
                Step(co);
            }
        }

        static bool Ready(Coroutine co)
        {
            if (Time.frameCount <= co.waitFrame) return false;
            if (co.wait is WaitForSeconds) return Time.now + Epsilon >= co.resumeAt;
            if (co.wait is WWW www) return www.isDone;
            if (co.wait is AsyncOperation op) return op.isDone;
            return true;
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.frameCount <= i.frame || Time.now + Epsilon < i.time) continue;
                if (i.repeatRate > 0f) i.time += i.repeatRate; else invokes.Remove(i);
                var m = Methods(i.owner.GetType(), i.method)[0];
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Call(i.owner, m, null);
            }
        }
    }
}
