// Stand-in for the Unity engine: WWW, WWWForm and UnityWebRequest doing real HTTP on a worker thread; AssetBundle (a zip of asset files).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// WWW and UnityWebRequest each start a background thread that runs Http.Send against the real
    /// network, and they set the volatile done flag last, so a reader that checks isDone or
    /// keepWaiting first finds the status, headers and body already stored. A 4xx or 5xx reply
    /// still delivers its body and headers, with error set as well.
    /// </summary>
    internal static class Http
    {
        /// <summary>Runs the request; returns status code (0 when no response), headers with upper-case names, body and error.</summary>
        internal static void Send(string url, string method, byte[] body, IDictionary<string, string> headers, out int status, out Dictionary<string, string> respHeaders, out byte[] data, out string error)
        {
            status = 0; respHeaders = new Dictionary<string, string>(); data = new byte[0]; error = null;
            try
            {
                var req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = method;
                req.ServicePoint.Expect100Continue = false;
                if (req.RequestUri.IsLoopback) req.Proxy = null;
                if (headers != null)
                    foreach (var kv in headers)
                    {
                        switch (kv.Key.ToLowerInvariant())
                        {
                            case "content-type": req.ContentType = kv.Value; break;
                            case "user-agent": req.UserAgent = kv.Value; break;
                            case "accept": req.Accept = kv.Value; break;
                            case "content-length": break;
                            default: req.Headers[kv.Key] = kv.Value; break;
                        }
                    }
                if (body != null)
                {
                    if (req.ContentType == null) req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = body.Length;
                    using (var s = req.GetRequestStream()) s.Write(body, 0, body.Length);
                }
                HttpWebResponse resp;
                try { resp = (HttpWebResponse)req.GetResponse(); }
                catch (WebException we) when (we.Response is HttpWebResponse r) { resp = r; }
                using (resp)
                {
                    status = (int)resp.StatusCode;
                    respHeaders["STATUS"] = "HTTP/" + resp.ProtocolVersion + " " + status + " " + resp.StatusDescription;
                    foreach (string k in resp.Headers.AllKeys) respHeaders[k.ToUpperInvariant()] = resp.Headers[k];
                    using (var ms = new MemoryStream()) { resp.GetResponseStream()?.CopyTo(ms); data = ms.ToArray(); }
                    if (status >= 400) error = status + " " + resp.StatusDescription;
                }
            }
            catch (Exception e) { error = e.Message; }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        volatile bool done;
        byte[] data = new byte[0];
        string err;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        public string url { get; private set; }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form?.data, form?.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            var h = headers == null ? null : new Dictionary<string, string>(headers);
            var t = new Thread(() =>
            {
                int status; Dictionary<string, string> rh; byte[] d; string e;
                Http.Send(url, postData != null ? "POST" : "GET", postData, h, out status, out rh, out d, out e);
                data = d; this.headers = rh; err = e; done = true;
            }) { IsBackground = true };
            t.Start();
        }

        public override bool keepWaiting { get { return !done; } }
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }
        public string text { get { if (!done) return ""; var s = Encoding.UTF8.GetString(data); return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s; } }
        public Dictionary<string, string> responseHeaders { get { return done ? headers : new Dictionary<string, string>(); } }
        /// <summary>
        /// texture ignores the downloaded bytes and always returns a fresh blank 2x2 texture,
        /// whereas Unity decodes the downloaded image.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(2, 2); } }
        public void Dispose() { }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
        /// <summary>
        /// The encoding argument is ignored here and text is always escaped as UTF-8, unlike Unity,
        /// which escapes with the given encoding.
        /// </summary>
        public static string EscapeURL(string s, Encoding e) { return EscapeURL(s); }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var kv in fields) { if (sb.Length > 0) sb.Append('&'); sb.Append(WWW.EscapeURL(kv.Key)).Append('=').Append(WWW.EscapeURL(kv.Value)); }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    /// <summary>A bundle of the stand-in: a zip archive holding the asset files by name; a text file loads as a TextAsset
    /// (by its name without extension, in any case, as Unity's bundles answer), anything else is not there.</summary>
    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> assets = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        AssetBundle(string path)
        {
            using (var zip = System.IO.Compression.ZipFile.OpenRead(path))
                foreach (var entry in zip.Entries)
                    if (Resources.IsText(entry.Name))
                        using (var stream = entry.Open()) using (var ms = new MemoryStream()) { stream.CopyTo(ms); assets[Path.GetFileNameWithoutExtension(entry.Name)] = ms.ToArray(); }
        }
        public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? new AssetBundle(path) { name = Path.GetFileNameWithoutExtension(path) } : null; }
        public Object LoadAsset(string name) { return LoadAsset(name, null); }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
        public Object LoadAsset(string name, Type type)
        {
            byte[] data;
            return (type == null || type.IsAssignableFrom(typeof(TextAsset))) && assets.TryGetValue(name, out data) ? new TextAsset(data) { name = name } : null;
        }
        public bool Contains(string name) { return assets.ContainsKey(name); }
        /// <summary>
        /// Unload only marks this bundle destroyed and ignores its argument, whereas Unity, given
        /// true, also destroys the objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }
}

namespace UnityEngine.Experimental.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest req;
        public override bool isDone { get { return req.isDone; } }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] bytes;
        public byte[] data { get { return bytes; } }
        /// <summary>The body as UTF-8 text; empty for a body that is not text (an asset bundle's bytes), as Unity leaves it.</summary>
        public string text
        {
            get
            {
                if (bytes == null) return null;
                try { var s = new UTF8Encoding(false, true).GetString(bytes); return s.IndexOf('\0') >= 0 ? "" : s; }
                catch (DecoderFallbackException) { return ""; }
            }
        }
        public bool isDone { get; internal set; }
        public void Dispose() { }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequest : IDisposable
    {
        readonly Dictionary<string, string> reqHeaders = new Dictionary<string, string>();
        Dictionary<string, string> respHeaders = new Dictionary<string, string>();
        volatile bool done;
        public string url { get; set; }
        public string method { get; set; } = "GET";
        public byte[] uploadData { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return done; } }
        public bool isError { get { return done && error != null && responseCode == 0; } }
        /// <summary>
        /// timeout is stored but never applied to the request, unlike Unity, which aborts the
        /// request after that many seconds.
        /// </summary>
        public int timeout { get; set; }

        public UnityWebRequest() { }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() }; }
        public static UnityWebRequest Post(string uri, string postData) { return new UnityWebRequest(uri, "POST") { uploadData = Encoding.UTF8.GetBytes(postData ?? ""), downloadHandler = new DownloadHandlerBuffer() }; }
        public UnityWebRequestAsyncOperation Send()
        {
            var t = new Thread(() =>
            {
                int status; Dictionary<string, string> rh; byte[] d; string e;
                Http.Send(url, method, uploadData, reqHeaders, out status, out rh, out d, out e);
                responseCode = status; respHeaders = rh; error = e;
                if (downloadHandler != null) { downloadHandler.bytes = d; downloadHandler.isDone = true; }
                done = true;
            }) { IsBackground = true };
            t.Start();
            return new UnityWebRequestAsyncOperation { req = this };
        }
        /// <summary>
        /// Abort does nothing here and the worker thread runs to completion, while Unity's Abort
        /// stops the transfer.
        /// </summary>
        public void Abort() { }
        public void Dispose() { }
    }
}
