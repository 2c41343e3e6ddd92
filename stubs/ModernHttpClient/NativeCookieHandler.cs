// Working replacement of ModernHttpClient's NativeCookieHandler for running GarreRia off-device: a cookie container shared by handlers.
using System.Net;

namespace ModernHttpClient
{
    /// <summary>
    /// The cookie store that the handlers built with it share.
    /// </summary>
    public class NativeCookieHandler
    {
        internal CookieContainer CookieContainer { get; } = new CookieContainer();
    }
}
