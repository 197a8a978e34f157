// Stand-in for Unity's UnityWebRequest: real HTTP through HttpClient, off the frame loop. The
// UNITY_HOSTMAP setting ("host=http://127.0.0.1:5080,other=...") sends a named host to a base URL
// on this machine; a request to a host it does not map fails without leaving the machine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandler { internal byte[] data; }
    public class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { this.data = data; } }
    public class DownloadHandler { internal byte[] data = new byte[0]; public string text => Encoding.UTF8.GetString(data); }
    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient();
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        UnityWebRequestAsyncOperation operation;

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public int timeout;
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;
        public Result result { get; private set; } = Result.InProgress;
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone => operation != null && operation.isDone;

        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "").Replace("%20", "+");

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        /// <summary>Releases the handlers, as Unity's does; what they held is gone.</summary>
        public void Dispose() { uploadHandler = null; downloadHandler = null; }

        internal static int inFlight;

        /// <summary>
        /// Each call starts a fresh operation and a new send, unlike Unity, which throws
        /// InvalidOperationException when a request that was already sent is sent again.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            operation = new UnityWebRequestAsyncOperation();
            Interlocked.Increment(ref inFlight);
            // Send runs on a thread-pool thread, so result, responseCode, error and the download
            // data change off the main thread and isDone can turn true mid-frame, unlike Unity,
            // which completes requests on its own main loop.
            Task.Run(Send);
            return operation;
        }

        static string Map(string address)
        {
            var uri = new Uri(address);
            string map = Environment.GetEnvironmentVariable("UNITY_HOSTMAP") ?? "";
            foreach (string pair in map.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('=', 2);
                if (parts.Length == 2 && parts[0].Trim() == uri.Host) return parts[1].Trim().TrimEnd('/') + uri.PathAndQuery;
            }
            return null;
        }

        async Task Send()
        {
            try
            {
                string target = Map(url);
                if (target == null) throw new HttpRequestException("Cannot resolve destination host");
                var message = new HttpRequestMessage(new HttpMethod(method), target);
                if (uploadHandler != null)
                {
                    message.Content = new ByteArrayContent(uploadHandler.data);
                    if (headers.TryGetValue("Content-Type", out string type)) message.Content.Headers.TryAddWithoutValidation("Content-Type", type);
                }
                foreach (var h in headers.Where(h => h.Key != "Content-Type")) message.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using var cts = new CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : Timeout.InfiniteTimeSpan);
                using HttpResponseMessage response = await client.SendAsync(message, cts.Token);
                responseCode = (long)response.StatusCode;
                byte[] body = await response.Content.ReadAsByteArrayAsync();
                if (downloadHandler != null) downloadHandler.data = body;
                if (response.IsSuccessStatusCode) result = Result.Success;
                else { result = Result.ProtocolError; error = $"HTTP/1.1 {responseCode} {response.ReasonPhrase}"; }
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e is OperationCanceledException ? "Request timeout" : e.Message;
            }
            operation.isDone = true;
            Interlocked.Decrement(ref inFlight);
        }
    }
}
