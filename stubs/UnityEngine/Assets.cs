// Part of the stand-in for the Unity engine: Resources, text assets and asset bundles (a bundle is a zip of named files,
// as the server stand-in's file host makes them).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class Resources
    {
        // The host's prefabs by path (EngineHost.PrefabProvider, asked once per path).
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly string[] textExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        static bool IsText(string file) { return Array.IndexOf(textExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0; }
        static TextAsset Text(string file) { return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) }; }
        static string[] Files(string dir, SearchOption option)
        {
            if (!Directory.Exists(dir)) return new string[0];
            var files = Directory.GetFiles(dir, "*", option);
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        // A text file under EngineHost.ResourcesPath is a TextAsset, a GameObject is the host's prefab, any other asset is a blank one.
        public static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (var file in Files(Path.GetDirectoryName(Path.Combine(EngineHost.ResourcesPath, path)), SearchOption.TopDirectoryOnly))
                    if (IsText(file) && Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path)) return Text(file);
                if (type == typeof(TextAsset)) return null;
            }
            if (type.IsAssignableFrom(typeof(GameObject))) return Prefab(path);
            // A resource that is not found gives a blank asset of the asked type in this stub,
            // while Unity's Resources.Load gives null; only a TextAsset request falls back to
            // null.
            return Blank(type, Path.GetFileName(path));
        }
        // Built by the host in the asset scope: a prefab is not in the scene and gets no life cycle.
        static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out var prefab)) return prefab;
            EngineHost.assetScope++;
            try { prefab = EngineHost.PrefabProvider?.Invoke(path); }
            catch (Exception e) { Debug.LogException(e); }
            finally { EngineHost.assetScope--; }
            if (prefab == null) Debug.Log("prefab " + path + ": none");
            return prefabs[path] = prefab;
        }
        // Every asset of the type in the folder and below it: text files as TextAssets, other files as blank assets.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var found = new List<T>();
            foreach (var file in Files(Path.Combine(EngineHost.ResourcesPath, path), SearchOption.AllDirectories))
                if (IsText(file) == (typeof(T) == typeof(TextAsset)))
                    found.Add((T)(IsText(file) ? Text(file) : Blank(typeof(T), Path.GetFileNameWithoutExtension(file))));
            return found.ToArray();
        }
        /// <summary>
        /// Nothing is unloaded here and the operation is done at once, while Unity frees unused
        /// assets over later frames.
        /// </summary>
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
        public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text)) { }
        public byte[] bytes { get { return data; } }
        public string text { get { using (var reader = new StreamReader(new MemoryStream(data))) return reader.ReadToEnd(); } }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? Read(File.ReadAllBytes(path)) : null; }
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return new AssetBundleCreateRequest { assetBundle = Read(binary), isDone = true }; }
        /// <summary>
        /// A bundle here is a plain zip archive, and data that is not a zip gives null; Unity reads
        /// its own bundle format instead.
        /// </summary>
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
        // An entry is found by its path or file name, with or without extension: text entries are TextAssets, images textures,
        // WAV entries clips of their length (nothing is heard), others blank assets.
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
                if (ext == ".wav" && type.IsAssignableFrom(typeof(AudioClip))) return Clip(e.Value, Path.GetFileName(noExt));
                return type == typeof(Object) ? null : Resources.Blank(type, Path.GetFileName(noExt));
            }
            return null;
        }
        // The clip's samples and frequency from the RIFF header's "fmt " and "data" chunks.
        static AudioClip Clip(byte[] wav, string name)
        {
            var clip = new AudioClip { name = name };
            int channels = 1, bits = 16;
            for (int at = 12; at + 8 <= wav.Length; at += 8 + ((BitConverter.ToInt32(wav, at + 4) + 1) & ~1))
            {
                string id = System.Text.Encoding.ASCII.GetString(wav, at, 4);
                if (id == "fmt ") { channels = BitConverter.ToInt16(wav, at + 10); clip.frequency = BitConverter.ToInt32(wav, at + 12); bits = BitConverter.ToInt16(wav, at + 22); }
                if (id == "data") clip.samples = BitConverter.ToInt32(wav, at + 4) / Math.Max(1, channels * bits / 8);
            }
            return clip;
        }
        static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }
        /// <summary>
        /// The asset is loaded before the request is returned, and the request is already done,
        /// unlike Unity, where it finishes on a later frame.
        /// </summary>
        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { asset = Load(name, type), isDone = true }; }
        /// <summary>
        /// The argument is ignored and only the stored entries are dropped; in Unity, true also
        /// destroys the objects already loaded from the bundle.
        /// </summary>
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
