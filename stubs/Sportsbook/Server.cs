// Backend replacement for GarreRia: a small HTTP server on 127.0.0.1 that answers every request the client makes, doing the work in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sportsbook
{
    /// <summary>One request as the handlers see it: query, form or JSON body fields, and cookies.</summary>
    public sealed class Request
    {
        public string Method { get; set; }
        public string Path { get; set; }
        /// <summary>Scheme, host and port the caller used, e.g. http://127.0.0.1:5080.</summary>
        public string Host { get; set; }
        /// <summary>The caller's IP address.</summary>
        public string RemoteAddress { get; set; }
        public Dictionary<string, string> Query { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, string> Form { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public JToken Json { get; set; }
        public string Body { get; set; }
        public Dictionary<string, string> Cookies { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>A query value, else a form field, else null.</summary>
        public string this[string key] => Query.TryGetValue(key, out var v) ? v : Form.TryGetValue(key, out v) ? v : null;
    }

    /// <summary>One answer: status, content type, body and the cookies it sets.</summary>
    public sealed class Response
    {
        public int Status { get; set; } = 200;
        public string ContentType { get; set; } = "application/json; charset=utf-8";
        public string Body { get; set; } = "";
        public List<string> SetCookies { get; } = new List<string>();

        public static Response Json(object value) => new Response { Body = value is JToken t ? t.ToString(Formatting.None) : JsonConvert.SerializeObject(value) };
        public static Response Html(string html) => new Response { Body = html, ContentType = "text/html; charset=utf-8" };
        public static Response Text(string text) => new Response { Body = text, ContentType = "text/plain; charset=utf-8" };
    }

    /// <summary>The server: a route table filled by the parts of the backend (main site, sportsbook site).</summary>
    public partial class SportsbookServer : IDisposable
    {
        private readonly Dictionary<string, Func<Request, Response>> _Routes = new Dictionary<string, Func<Request, Response>>(StringComparer.OrdinalIgnoreCase);
        private HttpListener _Listener;

        public Store Store { get; }

        public SportsbookServer(Store store)
        {
            Store = store;
            RegisterMain();
            RegisterSport();
        }

        partial void RegisterMain();
        partial void RegisterSport();

        /// <summary>Routes a path (without query, case-insensitive) to a handler.</summary>
        public void Map(string path, Func<Request, Response> handler) => _Routes[path] = handler;

        /// <summary>Starts listening on a prefix such as http://127.0.0.1:5080/.</summary>
        public void Start(string prefix)
        {
            _Listener = new HttpListener();
            _Listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
            _Listener.Start();
            Task.Run(Loop);
        }

        private async Task Loop()
        {
            while (_Listener != null && _Listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _Listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            Response response;
            try
            {
                var request = Read(context.Request);
                if (!_Routes.TryGetValue(request.Path, out var handler))
                    response = new Response { Status = 404, Body = "not found", ContentType = "text/plain" };
                else
                    lock (Store.Gate)
                        response = handler(request);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("server error: " + e);
                response = new Response { Status = 500, Body = e.Message, ContentType = "text/plain" };
            }
            try
            {
                var bytes = Encoding.UTF8.GetBytes(response.Body ?? "");
                context.Response.StatusCode = response.Status;
                context.Response.ContentType = response.ContentType;
                foreach (var cookie in response.SetCookies)
                    context.Response.Headers.Add("Set-Cookie", cookie);
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception) { }
        }

        private static Request Read(HttpListenerRequest http)
        {
            var request = new Request { Method = http.HttpMethod, Path = http.Url.AbsolutePath, Host = http.Url.GetLeftPart(UriPartial.Authority), RemoteAddress = http.RemoteEndPoint.Address.ToString() };
            foreach (var pair in ParsePairs(http.Url.Query.TrimStart('?')))
                request.Query[pair.Key] = pair.Value;
            using (var reader = new StreamReader(http.InputStream, Encoding.UTF8))
                request.Body = reader.ReadToEnd();
            var type = http.ContentType ?? "";
            if (type.Contains("json") && request.Body.Length > 0)
                request.Json = JToken.Parse(request.Body);
            else if (type.Contains("x-www-form-urlencoded"))
                foreach (var pair in ParsePairs(request.Body))
                    request.Form[pair.Key] = pair.Value;
            foreach (Cookie cookie in http.Cookies)
                request.Cookies[cookie.Name] = cookie.Value;
            return request;
        }

        private static IEnumerable<KeyValuePair<string, string>> ParsePairs(string text)
        {
            foreach (var part in text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var at = part.IndexOf('=');
                var key = WebUtility.UrlDecode(at < 0 ? part : part.Substring(0, at));
                var value = at < 0 ? "" : WebUtility.UrlDecode(part.Substring(at + 1));
                yield return new KeyValuePair<string, string>(key, value);
            }
        }

        public void Dispose()
        {
            var listener = _Listener;
            _Listener = null;
            try { listener?.Stop(); listener?.Close(); } catch (Exception) { }
        }
    }
}
