// Part of the stand-in for the Unity engine: Resources, text assets and asset bundles (a bundle is a zip of named files).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class Resources
    {
        // The player's table of prefabs, by Resources path.
        internal static Func<string, GameObject> prefabs;
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        // A file under Resources/ is a TextAsset, a prefab comes from the player's table, any other asset is a blank one.
        public static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                var dir = Path.GetDirectoryName(Path.Combine(Root, path));
                if (Directory.Exists(dir))
                    foreach (var file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                        return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            if (type.IsAssignableFrom(typeof(GameObject)))
                return prefabs?.Invoke(path);
            if (type == typeof(TextAsset)) return null;
            return Blank(type, Path.GetFileName(path));
        }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Root, path);
            var found = new List<T>();
            if (Directory.Exists(dir))
                foreach (var file in Directory.GetFiles(dir))
                {
                    var name = Path.GetFileNameWithoutExtension(file);
                    found.Add(typeof(T) == typeof(TextAsset) ? (T)(Object)new TextAsset(File.ReadAllBytes(file)) { name = name } : (T)Blank(typeof(T), name));
                }
            return found.ToArray();
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        internal static Object Blank(Type type, string name)
        {
            var asset = type == typeof(Texture) || type == typeof(Texture2D) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public byte[] bytes { get { return data; } }
        public string text { get { using (var reader = new StreamReader(new MemoryStream(data))) return reader.ReadToEnd(); } }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? Read(File.ReadAllBytes(path)) : null; }
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return new AssetBundleCreateRequest { assetBundle = Read(binary), isDone = true }; }
        internal static AssetBundle Read(byte[] data)
        {
            try
            {
                var bundle = new AssetBundle();
                using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                    foreach (var e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        var buffer = new MemoryStream();
                        using (var s = e.Open()) s.CopyTo(buffer);
                        bundle.entries[e.FullName] = buffer.ToArray();
                    }
                return bundle;
            }
            catch (InvalidDataException) { return null; }
        }

        public Object Load(string name) { return Load(name, typeof(Object)); }
        // An entry is found by its path or file name, with or without extension: text entries are TextAssets, images textures, others blank assets.
        public Object Load(string name, Type type)
        {
            foreach (var e in entries)
            {
                string path = e.Key, noExt = Path.ChangeExtension(path, null);
                if (!Same(path, name) && !Same(noExt, name) && !Same(Path.GetFileName(path), name) && !Same(Path.GetFileName(noExt), name)) continue;
                string ext = Path.GetExtension(path).ToLowerInvariant();
                if ((ext == ".txt" || ext == ".json" || ext == ".bytes") && type.IsAssignableFrom(typeof(TextAsset)))
                    return new TextAsset(e.Value) { name = Path.GetFileName(noExt) };
                if ((ext == ".png" || ext == ".jpg") && type.IsAssignableFrom(typeof(Texture2D)))
                {
                    var tex = new Texture2D(1, 1) { name = Path.GetFileName(noExt) };
                    tex.LoadImage(e.Value);
                    return tex;
                }
                return type == typeof(Object) ? null : Resources.Blank(type, Path.GetFileName(noExt));
            }
            return null;
        }
        static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }
        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { asset = Load(name, type), isDone = true }; }
        public void Unload(bool unloadAllLoadedObjects) { entries.Clear(); }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }
}
