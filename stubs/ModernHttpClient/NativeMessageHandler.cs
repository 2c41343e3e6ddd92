// Working replacement of ModernHttpClient's NativeMessageHandler for running GarreRia off-device: hands on to HttpClientHandler.
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace ModernHttpClient
{
    /// <summary>
    /// HttpClientHandler that keeps its cookies in the given cookie handler and, when
    /// DisableCaching is set, asks every response not to come from a cache.
    /// </summary>
    public class NativeMessageHandler : HttpClientHandler
    {
        public NativeMessageHandler()
        {
        }

        public NativeMessageHandler(bool throwOnCaptiveNetwork, bool customSSLVerification, NativeCookieHandler cookieHandler = null)
        {
            if (cookieHandler != null)
                CookieContainer = cookieHandler.CookieContainer;
        }

        public bool DisableCaching { get; set; }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (DisableCaching)
                request.Headers.CacheControl = new CacheControlHeaderValue { NoCache = true, NoStore = true };
            return base.SendAsync(request, cancellationToken);
        }
    }
}
