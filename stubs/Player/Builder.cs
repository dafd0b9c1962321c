// Part of the stand-in for the Unity player: builds a scene or a prefab from the table (Table.cs),
// types only, and gives each unset reference the blank placeholder that the missing art would be.
//
// An entry line is "path[: Type, Type][ = field, field][; field=value]" (the values: Builder.Settings.cs): the object at that path (made with its
// parents; one named "Main Camera" is tagged MainCamera, as in a new Unity scene) carries those components, and the fields named after "=" hold it; "= *" makes them the
// entry's only ones, which every field of their types holds. After the lines, each null serialized
// field (public, or private with [SerializeField]) of every component is filled:
// - a component type that the class requires (RequireComponent): the one on its own object;
// - an object of the lines named after the field, or naming it after "=" (or "*" for its type), the
//   nearest first (the component's object or a child of it, then of its parents, up); a
//   line whose path is a prefab of the table names that prefab asset;
// - else a new child named after the field, carrying the component (a plain child for a GameObject
//   or Transform), whose own fields are filled the same way, three levels down and without cycles;
// - an asset (Material, Texture, AudioClip, Font, Shader...): a blank asset named after the field;
// - a TextAsset: Data/<Class>/<field>.<ext> in the output folder, where that file is shipped.
// As Unity loads a scene, a null string is "", a null list or array empty and a null field of the
// project's own [Serializable] classes a new one. Lists and arrays stay empty, but for the few
// counts in Table.Values. Fields are filled before the engine runs Awake (objects made in
// SceneBuilder are woken after it returns; a prefab is an asset, which Instantiate copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

static partial class Builder
{
    const int MaxDepth = 3;
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    static readonly Assembly engine = typeof(Object).Assembly, app = typeof(Common).Assembly;
    static readonly Dictionary<string, Type> types = app.GetTypes().Concat(engine.GetTypes())
        .Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsGenericTypeDefinition)
        .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());

    // One entry under construction: the objects the lines name, and the fields that they hold.
    sealed class Entry
    {
        public readonly Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
        public readonly List<GameObject> named = new List<GameObject>();
        public readonly Dictionary<GameObject, string[]> holders = new Dictionary<GameObject, string[]>();
        public readonly List<Component> only = new List<Component>();
        public readonly List<Component> added = new List<Component>();
        public readonly HashSet<Component> filled = new HashSet<Component>();
    }

    public static bool BuildScene(string name)
    {
        string[] lines;
        if (!Table.Scenes.TryGetValue(name, out lines)) return false;
        Build(lines, null);
        return true;
    }

    public static GameObject BuildPrefab(string path)
    {
        string[] lines;
        if (!Table.Prefabs.TryGetValue(path, out lines)) return null;
        var root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        Build(lines, root);
        return root;
    }

    static void Build(string[] lines, GameObject root)
    {
        var entry = new Entry();
        var settings = new List<(string values, string path)>();
        if (root != null) { entry.byPath[""] = root; entry.named.Add(root); }
        foreach (var line in lines)
        {
            string path = line, typeList = "", holders = null;
            int semi = path.IndexOf(';');
            if (semi >= 0) { settings.Add((path.Substring(semi + 1), path = path.Substring(0, semi))); }
            int eq = path.IndexOf('=');
            if (eq >= 0) { holders = path.Substring(eq + 1); path = path.Substring(0, eq); }
            int colon = path.IndexOf(':');
            if (colon >= 0) { typeList = path.Substring(colon + 1); path = path.Substring(0, colon); }
            var go = Table.Prefabs.ContainsKey(path.Trim()) ? Prefab(entry, path.Trim()) : Object(entry, path.Trim());
            if (go.name == "Main Camera") go.tag = "MainCamera";
            foreach (var typeName in Split(typeList))
            {
                Type type;
                if (!types.TryGetValue(typeName, out type)) throw new ArgumentException("table: no component type " + typeName);
                var c = Add(entry, go, type);
                if (holders != null && holders.Trim() == "*") entry.only.Add(c);
            }
            if (holders != null && holders.Trim() != "*") entry.holders[go] = Split(holders);
        }
        foreach (var s in settings) Settle(entry, entry.byPath[s.path.Split('=', ':')[0].Trim()], s.values);
        // Filling adds placeholders (and so components) as it goes: a placeholder's are filled when it
        // is made, one deeper; those that a line's object takes on are filled here.
        for (int i = 0; i < entry.added.Count; i++) Fill(entry, entry.added[i], 0, new List<Type> { entry.added[i].GetType() });
    }

    static string[] Split(string list)
    {
        return list.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
    }

    // The object at a path of the entry, made with its parents.
    static GameObject Object(Entry entry, string path)
    {
        GameObject go;
        if (entry.byPath.TryGetValue(path, out go)) return go;
        int slash = path.LastIndexOf('/');
        var parent = slash < 0 ? entry.byPath.TryGetValue("", out go) ? go : null : Object(entry, path.Substring(0, slash));
        go = new GameObject(path.Substring(slash + 1));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        entry.byPath[path] = go;
        entry.named.Add(go);
        return go;
    }

    // A line whose path is a prefab of the table stands for that prefab asset, which the fields after
    // "=" hold (as a scene's field holds a prefab that the code instantiates).
    static GameObject Prefab(Entry entry, string path)
    {
        var go = (GameObject)Resources.Load(path, typeof(GameObject));
        entry.named.Add(go);
        return go;
    }

    // Adds a component with the ones it requires first; an object keeps one of each kind.
    static Component Add(Entry entry, GameObject go, Type type)
    {
        var have = go.GetComponent(type);
        if (have != null) return have;
        foreach (var required in Required(type))
            if (go.GetComponent(required) == null) Add(entry, go, Concrete(required));
        var c = go.AddComponent(type);
        entry.added.Add(c);
        return c;
    }

    // RequireComponent (inherited too), and what the engine's and add-ons' own parts imply: a text
    // mesh or a sprite is drawn by a MeshRenderer, and a UI item is hit through its box collider.
    static IEnumerable<Type> Required(Type type)
    {
        for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var a in t.GetCustomAttributesData())
                if (a.AttributeType == typeof(RequireComponent))
                    foreach (var arg in a.ConstructorArguments)
                        if (arg.Value is Type required) yield return required;
        if (typeof(TextMesh).IsAssignableFrom(type) || typeof(tk2dBaseSprite).IsAssignableFrom(type)) yield return typeof(MeshRenderer);
        if (typeof(tk2dUIItem).IsAssignableFrom(type)) yield return typeof(BoxCollider);
        if (typeof(tk2dUIMask).IsAssignableFrom(type)) { yield return typeof(MeshRenderer); yield return typeof(BoxCollider); }
    }

    static Type Concrete(Type type)
    {
        if (type == typeof(Collider)) return typeof(BoxCollider);
        if (type == typeof(Renderer)) return typeof(MeshRenderer);
        if (!type.IsAbstract) return type;
        return type.Assembly.GetTypes().Where(t => type.IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
            .OrderBy(t => t.FullName, StringComparer.Ordinal).FirstOrDefault();
    }

    static void Fill(Entry entry, Component c, int depth, List<Type> chain)
    {
        if (c.GetType().Assembly == engine || !entry.filled.Add(c)) return;
        for (var t = c.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
            foreach (var f in t.GetFields(Fields))
            {
                if (!Serialized(f)) continue;
                int count;
                if (Table.Values.TryGetValue(t.Name + "." + f.Name, out count)) { Set(entry, c, f, count, depth, chain); continue; }
                var current = f.GetValue(c);
                if (current is Object o ? o != null : current != null) { Nested(entry, c, c, f, "", depth, chain); continue; }
                var ft = f.FieldType;
                if (ft == typeof(string)) f.SetValue(c, "");
                else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                else if (ft.Assembly == app && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null && !typeof(Object).IsAssignableFrom(ft))
                    f.SetValue(c, Activator.CreateInstance(ft));
                else if (ft == typeof(TextAsset)) f.SetValue(c, Data(t.Name, f.Name));
                else if (ft == typeof(GameObject)) f.SetValue(c, Placeholder(entry, c, f.Name, null, depth, chain));
                else if (typeof(Component).IsAssignableFrom(ft)) f.SetValue(c, Placeholder(entry, c, f.Name, ft, depth, chain));
                else if (Asset(ft)) f.SetValue(c, Resources.Load(f.Name, ft));
            }
    }

    static bool Serialized(FieldInfo f)
    {
        return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
    }

    // A blank asset: any engine object that is neither a scene part nor a TextAsset nor a bundle.
    static bool Asset(Type t)
    {
        return typeof(Object).IsAssignableFrom(t) && t != typeof(Object) && !typeof(Component).IsAssignableFrom(t)
            && t != typeof(GameObject) && t != typeof(TextAsset) && t != typeof(AssetBundle) && !t.IsAbstract;
    }

    // The object (type null) or component that a field of c holds: see the rules at the top.
    static Object Placeholder(Entry entry, Component c, string field, Type type, int depth, List<Type> chain)
    {
        if (type != null && Required(c.GetType()).Any(r => type.IsAssignableFrom(r))) return c.GetComponent(type);
        var only = type == null ? null : entry.only.FirstOrDefault(o => type.IsAssignableFrom(o.GetType()));
        if (only != null) return only;
        var go = Scoped(entry, c, field) ?? entry.named.FirstOrDefault(g => g.name == field || entry.holders.TryGetValue(g, out var h) && h.Contains(field));
        if (go != null)
        {
            if (type == null) return go;
            var concrete = Concrete(type);
            return type == typeof(Transform) ? go.transform : concrete == null ? null : Add(entry, go, concrete);
        }
        if (depth >= MaxDepth || type != null && chain.Contains(type)) return null;
        var concreteType = type == null || type == typeof(Transform) ? null : Concrete(type);
        if (type != null && type != typeof(Transform) && concreteType == null) return null;
        go = new GameObject(field);
        go.transform.SetParent(c.transform, false);
        if (type == null) return go;
        if (concreteType == null) return go.transform;
        int first = entry.added.Count;
        var made = Add(entry, go, concreteType);
        var next = new List<Type>(chain) { concreteType };
        foreach (var part in entry.added.Skip(first).ToArray()) Fill(entry, part, depth + 1, next);
        return made;
    }

    // A count that the scene would have had (Table.Values): the list's elements, each a placeholder
    // (component or object) or a new element with its asset fields blank.
    static void Set(Entry entry, Component c, FieldInfo f, int count, int depth, List<Type> chain)
    {
        var list = (IList)f.GetValue(c);
        var element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
        var items = new List<object>();
        for (int i = 0; i < count; i++)
        {
            string name = f.Name + "[" + i + "]";
            if (element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element))
                items.Add(Placeholder(entry, c, name, element == typeof(GameObject) ? null : element, depth, chain));
            else
            {
                var item = Activator.CreateInstance(element, true);
                foreach (var ef in element.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (Serialized(ef) && Asset(ef.FieldType)) ef.SetValue(item, Resources.Load(ef.Name, ef.FieldType));
                if (Nestable(element)) FillValue(entry, c, item, name + ".", depth, chain);
                items.Add(item);
            }
        }
        if (f.FieldType.IsArray)
        {
            var array = Array.CreateInstance(element, items.Count);
            for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
            f.SetValue(c, array);
        }
        else
        {
            if (list == null) f.SetValue(c, list = (IList)Activator.CreateInstance(f.FieldType));
            list.Clear();
            foreach (var item in items) list.Add(item);
        }
    }

    // Data/<Class>/<field>.<ext> in the output folder as a TextAsset named after the field, or null.
    static TextAsset Data(string type, string field)
    {
        var dir = Path.Combine(AppContext.BaseDirectory, "Data", type);
        var file = Directory.Exists(dir) ? Directory.GetFiles(dir, field + ".*").OrderBy(p => p, StringComparer.Ordinal).FirstOrDefault() : null;
        if (file == null) return null;
        var asset = new TextAsset(File.ReadAllText(file));
        asset.name = field;
        return asset;
    }
}
