using System;

namespace GarreRia.Helpers
{
    /// <summary>
    /// The host setting: when the environment variable GARRERIA_SERVER is set (e.g. http://127.0.0.1:5080),
    /// every host and IP address that the code names is reached at that server instead; unset, URLs stay as they are.
    /// </summary>
    public static class HostSetting
    {
        public const string Variable = "GARRERIA_SERVER";

        public static string Apply(string url)
        {
            var server = Environment.GetEnvironmentVariable(Variable);
            if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out var uri))
                return url;
            return server.TrimEnd('/') + uri.PathAndQuery;
        }
    }
}
