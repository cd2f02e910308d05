// Stand-in for the Unity engine: UnityEngine.WWW, a real request run in the background (System.Net.Http for http(s)://,
// the file itself for file:// URLs and plain paths); `yield return www` in a coroutine waits until it is done.
// Also CustomYieldInstruction (an IEnumerator that keeps a coroutine waiting while keepWaiting is true).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        byte[] data = new byte[0];
        string err;

        public string url { get; }
        public bool isDone => done;
        /// <summary>
        /// Jumps from 0 to 1 when the request ends, while Unity reports partial progress as data
        /// arrives.
        /// </summary>
        public float progress => done ? 1f : 0f;
        public byte[] bytes => data;
        public string error => err;
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public override bool keepWaiting => !done;

        // UTF-8，去掉 BOM
        public string text
        {
            get
            {
                if (!done) return "";
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Task.Run(() => Fetch(postData, headers));
        }

        async Task Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                    if (postData != null) req.Content = new ByteArrayContent(postData);
                    if (headers != null)
                        foreach (var h in headers)
                            if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                                req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    if (postData != null && req.Content.Headers.ContentType == null)
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    using var resp = await client.SendAsync(req);
                    data = await resp.Content.ReadAsByteArrayAsync();
                    foreach (var h in resp.Headers) responseHeaders[h.Key] = string.Join(", ", h.Value);
                    foreach (var h in resp.Content.Headers) responseHeaders[h.Key] = string.Join(", ", h.Value);
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
                else
                {
                    string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
                    if (File.Exists(path)) data = await File.ReadAllBytesAsync(path);
                    else err = "Couldn't open file " + path;
                }
            }
            catch (Exception e)
            {
                err = (e.InnerException ?? e).Message;
            }
            done = true;
        }

        /// <summary>
        /// Does nothing here, so a running request is not cancelled; Unity's Dispose aborts a
        /// request in progress.
        /// </summary>
        public void Dispose() { }
    }
}
