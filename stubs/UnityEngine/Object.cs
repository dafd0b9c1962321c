// Part of the stand-in for the Unity engine: the object model (Object, GameObject, Component, Transform, behaviours).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model in plain C#: null checks that treat destroyed objects as null,
    /// deferred and immediate destruction, scene lookups over a static list of GameObjects,
    /// reflection-based deep copies for Instantiate, and a Transform hierarchy, with life-cycle
    /// calls routed through EngineHost.
    /// </summary>
    public class Object
    {
        static int nextId;
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<GameObject> allGameObjects = new List<GameObject>();
        internal static readonly HashSet<GameObject> keptOnLoad = new HashSet<GameObject>();

        int id = ++nextId;
        string objectName = "";
        internal bool destroyed, dying;

        public string name { get { return GetName(); } set { SetName(value); } }
        public HideFlags hideFlags { get; set; }
        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value ?? ""; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // Destroy is deferred to the end of the frame (EngineHost.Frame); DestroyImmediate is not.
        public static void Destroy(Object obj) { if (!IsNull(obj) && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }
        internal static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                var o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (!IsNull(o)) o.DestroyNow();
            }
        }
        internal virtual void DestroyNow() { destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) keptOnLoad.Add(go.transform.root.gameObject);
        }

        // The components of a type on the active objects of the scene (prefabs are not in it).
        public static T FindObjectOfType<T>() where T : Object { var all = FindObjectsOfType<T>(); return all.Length > 0 ? all[0] : null; }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var go in allGameObjects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static Object Instantiate(Object original) { return Instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Vector3?)position, rotation); }

        // A deep copy of the object tree: every field of every component (private ones too, up the class
        // chain); references to objects inside the tree, also in lists and arrays, point at the copies.
        // Awake/OnEnable run on the copy once it is whole, as in Unity.
        static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null) return original.Copy();
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(go.transform, null, map);
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            clone.name = go.name + "(Clone)";
            clone.transform.position = position ?? go.transform.position;
            clone.transform.rotation = rotation ?? go.transform.rotation;
            if (clone.activeInHierarchy) EngineHost.Enable(clone);
            return original is GameObject ? clone : map[original];
        }
        internal virtual Object Copy()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++nextId;
            copy.destroyed = copy.dying = false;
            return copy;
        }

        static GameObject CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map)
        {
            var s = src.gameObject;
            var go = new GameObject(s.name) { tag = s.tag, layer = s.layer, activeSelfFlag = s.activeSelf };
            map[s] = go;
            map[src] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = src.localPosition;
            go.transform.localRotation = src.localRotation;
            go.transform.localScale = src.localScale;
            foreach (var c in s.components)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in src.children.ToArray()) CloneTree(child, go.transform, map);
            return go;
        }

        // Events (delegates) are not copied: Unity never copies them either.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            // This stub copies every instance field, private and [NonSerialized] ones included,
            // unlike Unity, which copies only the fields it serializes and leaves the rest at the
            // values the new component's constructor and initializers give.
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(to, CopyValue(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
        }
        static readonly MethodInfo cloneValue = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(CopyValue(e, map));
                return copy;
            }
            // A serializable struct or class of the project's is copied with its fields, as Unity does.
            if (v != null && v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().Assembly != typeof(object).Assembly)
            {
                var copy = cloneValue.Invoke(v, null);
                for (var t = v.GetType(); t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, CopyValue(f.GetValue(v), map));
                return copy;
            }
            // Any other reference, such as a Dictionary or an instance of a class without
            // [Serializable], is shared by the original and the copy in this stub, whereas Unity
            // does not serialize such fields and so never shares them through Instantiate.
            return v;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        // Made while the host builds a prefab (EngineHost asset scope): not in the scene, no life cycle.
        internal readonly bool isAsset = EngineHost.assetScope > 0;
        public Transform transform { get; private set; }
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            if (!isAsset) allGameObjects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy { get { return activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        // Awake/OnEnable or OnDisable run down the part of the tree whose activeInHierarchy changes.
        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (was == activeInHierarchy || dying || destroyed) return;
            if (value) EngineHost.Enable(this); else EngineHost.Disable(this);
        }

        internal Component Attach(Component c) { c.gameObjectRef = this; components.Add(c); return c; }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in r.types) if (GetComponent(t) == null) AddComponent(t);
            var c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is MonoBehaviour mb && activeInHierarchy) EngineHost.Wake(mb);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }

        // By name, or by path "a/b/c" (a leading "/" anchors it at a root); active objects only.
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            foreach (var go in allGameObjects)
            {
                if (!go.activeInHierarchy) continue;
                var t = go.transform;
                int i = parts.Length - 1;
                for (; i >= (rooted ? 1 : 0) && t != null && t.name == parts[i]; i--) t = t.parent;
                if (i < (rooted ? 1 : 0) && (!rooted || t == null)) return go;
            }
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        // Calls the method of that name (0 or 1 parameter, private ones included) on every MonoBehaviour of the object.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed) received |= EngineHost.Message(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal override void DestroyNow()
        {
            if (dying || destroyed) return;
            if (activeInHierarchy) EngineHost.Disable(this);
            Release();
            transform.SetParent(null, false);
        }
        void Release()
        {
            dying = true;
            foreach (var c in components.ToArray()) c.Release();
            foreach (var child in transform.children.ToArray()) child.gameObject.Release();
            allGameObjects.Remove(this);
            keptOnLoad.Remove(this);
            destroyed = true;
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;
        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef.transform; } }
        public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        internal override string GetName() { return gameObjectRef != null ? gameObjectRef.name : base.GetName(); }
        internal override void SetName(string value) { if (gameObjectRef != null) gameObjectRef.name = value; else base.SetName(value); }

        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }
        public T GetComponentInChildren<T>()
        {
            foreach (var c in GetComponentsInChildren<T>()) return c;
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (var c in t.gameObject.components) if (c is T x && !c.destroyed) found.Add(x);
            foreach (var child in t.children) Collect(child, includeInactive, found);
        }

        internal override void DestroyNow()
        {
            if (this is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            if (dying || destroyed) return;
            if (this is MonoBehaviour mb) EngineHost.Disable(mb);
            Release();
            gameObjectRef.components.Remove(this);
        }
        // OnDestroy (if it woke), then its coroutines and invokes end.
        internal void Release()
        {
            dying = true;
            if (this is MonoBehaviour mb) EngineHost.Release(mb);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour mb) { if (value) EngineHost.Wake(mb); else EngineHost.Disable(mb); }
            }
        }
    }

    /// <summary>
    /// DontSave is 4 in this stub, unlike Unity, where 4 is DontSaveInEditor and DontSave is 52;
    /// Unity flags such as DontSaveInBuild and HideAndDontSave are not defined here.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8 }
    public enum Space { World, Self }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class MonoBehaviour : Behaviour
    {
        // Life cycle state, kept by EngineHost: Awake called, Start called, OnEnable called last (not OnDisable).
        internal bool awoken, started, onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = EngineHost.Method(GetType(), methodName, value);
            if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
                return EngineHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }
        // As Unity: an IEnumerator stops the coroutine running that very iterator; a name, those started by that name.
        public void StopCoroutine(IEnumerator routine) { EngineHost.StopCoroutines(this, c => c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { EngineHost.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, c => c.methodName == methodName); }
        public void StopAllCoroutines() { EngineHost.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.invokes.Add(new EngineHost.PendingInvoke { owner = this, method = methodName, time = Time.now + time, repeatRate = repeatRate, frame = Time.frameCount });
        }
        public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => i.owner == (object)this); }
        public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
        public bool IsInvoking(string methodName) { return EngineHost.invokes.Exists(i => i.owner == (object)this && i.method == methodName); }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs in this stub, unlike Unity, which also calls the new
        /// instance's Awake and OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        // `parent =` keeps the world position, rotation and scale, as SetParent(p) does; SetParent(p, false) keeps the local ones.
        public Transform parent { get { return parentRef; } set { SetParent(value); } }
        /// <summary>
        /// Internal here, unlike Unity, where Transform.root is public.
        /// </summary>
        internal Transform root { get { return parentRef == null ? this : parentRef.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            var go = gameObject;
            bool wasActive = go.activeInHierarchy;
            parentRef?.children.Remove(this);
            parentRef = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (wasActive == go.activeInHierarchy || go.dying || go.destroyed) return;
            if (wasActive) EngineHost.Disable(go); else EngineHost.Enable(go);
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Vector3 position
        {
            get { return parentRef == null ? localPosition : parentRef.TransformPoint(localPosition); }
            set { localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentRef == null ? localRotation : parentRef.rotation * localRotation; }
            set { localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
        }
        public Vector3 lossyScale { get { return parentRef == null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            var q = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        /// <summary>
        /// Internal here, unlike Unity, where TransformPoint is public.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p)
        {
            var local = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return parentRef == null ? local : parentRef.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var local = (parentRef == null ? p : parentRef.InverseTransformPoint(p)) - localPosition;
            local = Quaternion.Inverse(localRotation) * local;
            return new Vector3(Div(local.x, localScale.x), Div(local.y, localScale.y), Div(local.z, localScale.z));
        }

        // A path of child names "a/b" below this one, inactive children included.
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }
    }
}
