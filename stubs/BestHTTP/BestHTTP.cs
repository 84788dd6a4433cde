// Stand-in for BestHTTP (HTTP client plug-in for Unity): GET requests made for real with System.Net.Http, streamed in fragments; the callback runs on the main thread, from HTTPManager.OnUpdate, which a hidden object calls every frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            Callback = callback;
        }

        public Uri Uri { get; private set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public HTTPRequestStates State { get; internal set; }
        public HTTPResponse Response { get; internal set; }
        public Exception Exception { get; internal set; }
        /// <summary>
        /// DisableCache is never read in this stub, so no response is ever served from a cache.
        /// Real BestHTTP can answer a request from its local cache when DisableCache is false.
        /// </summary>
        public bool DisableCache { get; set; }
        public bool UseStreaming { get; set; }
        public int StreamFragmentSize { get; set; } = 4 * 1024;
        public bool EnableTimoutForStreaming { get; set; }
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);

        internal long? RangeFrom;

        // Asks for the bytes from firstBytePos to the end.
        public void SetRangeHeader(int firstBytePos) { RangeFrom = firstBytePos; }

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Queued;
            HTTPManager.SendRequest(this);
            return this;
        }
    }

    public class HTTPResponse
    {
        List<byte[]> mFragments = new List<byte[]>();

        public int StatusCode { get; internal set; }
        public string Message { get; internal set; }
        public bool IsSuccess { get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; } }
        public byte[] Data { get; internal set; }
        public string DataAsText { get { return Data == null ? "" : Encoding.UTF8.GetString(Data); } }
        public bool IsStreamingFinished { get; internal set; }

        internal void AddFragment(byte[] fragment)
        {
            lock (this) mFragments.Add(fragment);
        }

        // The fragments received since the last call, or null if none.
        public List<byte[]> GetStreamedFragments()
        {
            lock (this)
            {
                if (mFragments.Count == 0) return null;
                List<byte[]> r = mFragments;
                mFragments = new List<byte[]>();
                return r;
            }
        }
    }

    public static class HTTPManager
    {
        static readonly ConcurrentQueue<KeyValuePair<HTTPRequest, HTTPRequestStates>> s_events = new ConcurrentQueue<KeyValuePair<HTTPRequest, HTTPRequestStates>>();
        static readonly HttpClient s_client = new HttpClient(new SocketsHttpHandler { UseProxy = false, ConnectTimeout = TimeSpan.FromSeconds(20) }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        internal static void SendRequest(HTTPRequest req)
        {
            HTTPUpdateDelegator.CheckInstance();
            Task.Run(() => Run(req));
        }

        // Runs the callbacks of what happened since the last call, in order, on the caller's thread.
        public static void OnUpdate()
        {
            while (s_events.TryDequeue(out KeyValuePair<HTTPRequest, HTTPRequestStates> e))
            {
                e.Key.State = e.Value;
                if (e.Key.Callback != null) e.Key.Callback(e.Key, e.Key.Response);
            }
        }

        static void Post(HTTPRequest req, HTTPRequestStates state)
        {
            s_events.Enqueue(new KeyValuePair<HTTPRequest, HTTPRequestStates>(req, state));
        }

        static async Task Run(HTTPRequest req)
        {
            using (CancellationTokenSource cts = new CancellationTokenSource())
            {
                if (!req.UseStreaming || req.EnableTimoutForStreaming) cts.CancelAfter(req.Timeout);
                try
                {
                    // This stub always sends a GET with no body and only the optional Range
                    // header. Real BestHTTP's HTTPRequest can also send other methods, along with
                    // custom headers and form data.
                    HttpRequestMessage msg = new HttpRequestMessage(HttpMethod.Get, req.Uri);
                    if (req.RangeFrom.HasValue) msg.Headers.Range = new RangeHeaderValue(req.RangeFrom, null);
                    using (HttpResponseMessage resp = await s_client.SendAsync(msg, HttpCompletionOption.ResponseHeadersRead, cts.Token))
                    using (Stream body = await resp.Content.ReadAsStreamAsync(cts.Token))
                    {
                        HTTPResponse r = new HTTPResponse { StatusCode = (int)resp.StatusCode, Message = resp.ReasonPhrase ?? "" };
                        req.Response = r;
                        if (req.UseStreaming && r.IsSuccess)
                        {
                            byte[] buf = new byte[Math.Max(1, req.StreamFragmentSize)];
                            int n;
                            while ((n = await ReadFull(body, buf, cts.Token)) > 0)
                            {
                                byte[] fragment = new byte[n];
                                Array.Copy(buf, fragment, n);
                                r.AddFragment(fragment);
                                Post(req, HTTPRequestStates.Processing);
                            }
                            r.IsStreamingFinished = true;
                        }
                        else
                        {
                            MemoryStream all = new MemoryStream();
                            await body.CopyToAsync(all, cts.Token);
                            r.Data = all.ToArray();
                        }
                    }
                    Post(req, HTTPRequestStates.Finished);
                }
                catch (OperationCanceledException) when (cts.IsCancellationRequested)
                {
                    Post(req, HTTPRequestStates.TimedOut);
                }
                catch (Exception e) when (req.Response == null && (e is OperationCanceledException || e is TimeoutException || e.InnerException is TimeoutException))
                {
                    Post(req, HTTPRequestStates.ConnectionTimedOut);    // the 20 s connect timeout
                }
                catch (Exception e)
                {
                    req.Exception = e;
                    Post(req, HTTPRequestStates.Error);
                }
            }
        }

        // Fills buf unless the body ends first; 0 at the end.
        static async Task<int> ReadFull(Stream s, byte[] buf, CancellationToken token)
        {
            int got = 0;
            while (got < buf.Length)
            {
                int n = await s.ReadAsync(buf, got, buf.Length - got, token);
                if (n == 0) break;
                got += n;
            }
            return got;
        }
    }

    // The hidden object whose Update delivers the callbacks.
    public class HTTPUpdateDelegator : MonoBehaviour
    {
        static HTTPUpdateDelegator s_instance;

        public static void CheckInstance()
        {
            if (s_instance != null) return;
            GameObject go = new GameObject("HTTP Update Delegator");
            DontDestroyOnLoad(go);
            s_instance = go.AddComponent<HTTPUpdateDelegator>();
        }

        void Update() { HTTPManager.OnUpdate(); }
    }
}
