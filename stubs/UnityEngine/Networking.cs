// Part of the stand-in for the Unity engine: WWW and WWWForm.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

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

    // Real HTTP through HttpClient. The request goes out at once; EngineHost.Frame waits for it (up to 10 s a
    // frame) and only then is it done, so answers arrive in a set frame. The setting UNITY_HOST_REDIRECT
    // (host:port, default 127.0.0.1:18080, "off" for none; read per request) sends every http(s) URL to
    // this machine, the original host in the header X-Original-Host.
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        internal static readonly List<WWW> inFlight = new List<WWW>();
        readonly Task<(byte[], string)> request;
        byte[] body;
        AssetBundle bundle;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            inFlight.Add(this);
            string to, host;
            try { to = Redirect(url, out host); }
            catch (UriFormatException e) { request = Task.FromResult<(byte[], string)>((null, e.Message)); return; }
            var message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, to);
            if (host != null) message.Headers.TryAddWithoutValidation("X-Original-Host", host);
            if (postData != null)
            {
                message.Content = new ByteArrayContent(postData);
                message.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
                foreach (var h in headers)
                    if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && message.Content != null)
                    {
                        message.Content.Headers.Remove(h.Key);
                        message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
            request = Task.Run(() => Send(message));
        }

        static string Redirect(string url, out string originalHost)
        {
            originalHost = null;
            if (!url.Contains("://")) url = "http://" + url;
            var to = Environment.GetEnvironmentVariable("UNITY_HOST_REDIRECT");
            if (string.IsNullOrEmpty(to)) to = "127.0.0.1:18080";
            var uri = new Uri(url);
            if (to == "off" || (uri.Scheme != "http" && uri.Scheme != "https")) return url;
            originalHost = uri.Authority;
            return "http://" + to + uri.PathAndQuery;
        }

        // The body, and the error as Unity gives it: non-null on failure or a status other than 2xx.
        static async Task<(byte[], string)> Send(HttpRequestMessage message)
        {
            try
            {
                using (var response = await client.SendAsync(message).ConfigureAwait(false))
                {
                    var data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    return (data, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception e) { return (null, e.Message); }
        }

        internal static void CompleteInFlight()
        {
            foreach (var www in inFlight.ToArray())
                if (www.request.Wait(10000))
                {
                    (www.body, www.error) = www.request.Result;
                    www.isDone = true;
                    inFlight.Remove(www);
                }
        }

        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get; private set; }
        public byte[] bytes { get { return body ?? new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public AssetBundle assetBundle { get { return bundle ?? (bundle = body == null ? null : AssetBundle.Read(body)); } }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
        public void Dispose() { inFlight.Remove(this); }
    }
}
