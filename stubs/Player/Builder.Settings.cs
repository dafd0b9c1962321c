// Part of the stand-in for the Unity player: the values that a table line sets on its object, and the
// references inside the project's own [Serializable] structs and classes that a component holds.
//
// A line may end in "; field=value; field=value": the field of that name on the object's first
// component that has one (engine parts included) takes the value: an enum name, a number, true or
// false, a text, the path of another line's object (for a GameObject or a component), or a list
// "[item, item]" whose items are such values, "sub:value sub:value" for a struct or class, or
// "key:value" for a dictionary. "active=false" makes the object start inactive, "layer=NAME" puts it
// on that layer and "position=x:X y:Y z:Z" at that local position.
// As Unity loads a struct field (or a list element) of the project's own [Serializable] types, its
// unset references are filled as a component's are, the placeholders named after the field (an
// element's after "list[i].field").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

static partial class Builder
{
    const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    static void Settle(Entry entry, GameObject go, string settings)
    {
        foreach (var setting in settings.Split(';').Select(s => s.Trim()).Where(s => s.Length > 0))
        {
            int eq = setting.IndexOf('=');
            string name = setting.Substring(0, eq).Trim(), text = setting.Substring(eq + 1).Trim();
            if (name == "active") { go.SetActive(bool.Parse(text)); continue; }
            if (name == "layer") { go.layer = LayerMask.NameToLayer(text); continue; }
            if (name == "position") { go.transform.localPosition = (Vector3)Value(entry, text, typeof(Vector3)); continue; }
            var found = entry.added.Where(c => c.gameObject == go).Select(c => (c, f: FieldOf(c.GetType(), name))).FirstOrDefault(p => p.f != null);
            if (found.f == null) throw new ArgumentException("table: no field " + name + " on " + go.name);
            found.f.SetValue(found.c, Value(entry, text, found.f.FieldType));
        }
    }

    static FieldInfo FieldOf(Type type, string name)
    {
        for (var t = type; t != null; t = t.BaseType)
        {
            var f = t.GetField(name, Instance | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        return null;
    }

    static object Value(Entry entry, string text, Type type)
    {
        if (type == typeof(string)) return text;
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type.IsPrimitive) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            var go = entry.byPath[text];
            return type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : (object)Add(entry, go, Concrete(type));
        }
        var items = text.Trim('[', ']').Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
        if (typeof(IDictionary).IsAssignableFrom(type))
        {
            var map = (IDictionary)Activator.CreateInstance(type);
            var kv = type.GetGenericArguments();
            foreach (var item in items) map[Value(entry, item.Split(':')[0], kv[0])] = Value(entry, item.Split(':')[1], kv[1]);
            return map;
        }
        if (type.IsArray || typeof(IList).IsAssignableFrom(type))
        {
            var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            var values = items.Select(item => Value(entry, item, element)).ToList();
            IList list = type.IsArray ? Array.CreateInstance(element, values.Count) : (IList)Activator.CreateInstance(type);
            for (int i = 0; i < values.Count; i++) if (type.IsArray) list[i] = values[i]; else list.Add(values[i]);
            return list;
        }
        var value = Activator.CreateInstance(type, true);
        foreach (var pair in text.Split(' ').Where(s => s.Length > 0))
        {
            var f = FieldOf(type, pair.Substring(0, pair.IndexOf(':')));
            f.SetValue(value, Value(entry, pair.Substring(pair.IndexOf(':') + 1), f.FieldType));
        }
        return value;
    }

    // A line's object named after the field: the component's own or a child of it, else of its parents.
    static GameObject Scoped(Entry entry, Component c, string field)
    {
        for (var p = c.transform; p != null; p = p.parent)
        {
            var go = entry.named.FirstOrDefault(g => (g.transform == p || g.transform.parent == p) && g.name == field);
            if (go != null) return go;
        }
        return null;
    }

    static bool Nestable(Type t)
    {
        return t.Assembly == app && !t.IsEnum && !t.IsPrimitive && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false);
    }

    // The value of c's field f on target (c, or a value that c holds): a serializable struct, or a
    // list of serializable structs or classes, whose unset references are filled.
    static void Nested(Entry entry, Component c, object target, FieldInfo f, string prefix, int depth, List<Type> chain)
    {
        var value = f.GetValue(target);
        if (value is IList list && !(value is Object))
        {
            for (int i = 0; i < list.Count; i++)
                if (list[i] != null && Nestable(list[i].GetType()))
                {
                    var item = list[i];
                    FillValue(entry, c, item, prefix + f.Name + "[" + i + "].", depth, chain);
                    list[i] = item;
                }
        }
        else if (value != null && value.GetType().IsValueType && Nestable(value.GetType()))
        {
            FillValue(entry, c, value, prefix, depth, chain);
            f.SetValue(target, value);
        }
    }

    static void FillValue(Entry entry, Component c, object value, string prefix, int depth, List<Type> chain)
    {
        for (var t = value.GetType(); t != null && t.Assembly == app; t = t.BaseType)
            foreach (var f in t.GetFields(Fields))
            {
                if (!Serialized(f)) continue;
                var current = f.GetValue(value);
                var ft = f.FieldType;
                if (current is Object o ? o != null : current != null) { }
                else if (ft == typeof(string)) f.SetValue(value, "");
                else if (ft.IsArray) f.SetValue(value, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(value, Activator.CreateInstance(ft));
                else if (ft == typeof(GameObject)) f.SetValue(value, Placeholder(entry, c, prefix + f.Name, null, depth, chain));
                else if (typeof(Component).IsAssignableFrom(ft)) f.SetValue(value, Placeholder(entry, c, prefix + f.Name, ft, depth, chain));
                else if (Asset(ft)) f.SetValue(value, Resources.Load(f.Name, ft));
                Nested(entry, c, value, f, prefix, depth, chain);
            }
    }
}
