// Part of the stand-in for the Unity engine: WWW and WWWForm.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        // application/x-www-form-urlencoded, as the form is posted.
        internal byte[] data
        {
            get
            {
                var parts = fields.ConvertAll(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? ""));
                return Encoding.UTF8.GetBytes(string.Join("&", parts));
            }
        }
    }

    // The request itself is made by the player's network part; until then a request fails at once with an error.
    public sealed class WWW : IDisposable
    {
        internal readonly string url;
        internal readonly byte[] postData;
        internal readonly Dictionary<string, string> headers;
        byte[] body;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            this.postData = postData;
            this.headers = headers;
            error = "no network in the engine stand-in: " + url;
            isDone = true;
        }

        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get; internal set; }
        public byte[] bytes { get { return body ?? new byte[0]; } internal set { body = value; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public AssetBundle assetBundle { get { return body == null ? null : AssetBundle.Read(body); } }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
        public void Dispose() { }
    }
}
