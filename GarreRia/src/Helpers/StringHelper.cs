using System;
using System.Collections.Generic;

namespace GarreRia.Helpers
{
    public static class StringHelper
    {
        /// <summary>
        /// Reads the key=value pairs of a query string; anything up to the first "?" is skipped.
        /// With isHtml the text comes from an HTML attribute, so "&amp;amp;" separates pairs as
        /// well. Values are returned as written; a repeated key keeps its last value.
        /// </summary>
        public static Dictionary<string, string> ParseString(this string url, bool isHtml = false)
        {
            var result = new Dictionary<string, string>();
            if (String.IsNullOrEmpty(url))
            {
                return result;
            }
            var query = url;
            if (isHtml)
            {
                query = query.Replace("&amp;", "&");
            }
            var start = query.IndexOf('?');
            if (start >= 0)
            {
                query = query.Substring(start + 1);
            }
            foreach (var pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var index = pair.IndexOf('=');
                if (index < 0)
                {
                    result[pair] = String.Empty;
                }
                else
                {
                    result[pair.Substring(0, index)] = pair.Substring(index + 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns url with key=value in its query: an existing key gets the new value, otherwise
        /// the pair is appended. The value must already be URL-encoded.
        /// </summary>
        public static string SetUrlKeyValue(string url, string key, string value)
        {
            var start = url.IndexOf('?');
            if (start < 0)
            {
                return url + "?" + key + "=" + value;
            }
            var pairs = new List<string>(url.Substring(start + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries));
            var found = false;
            for (var i = 0; i < pairs.Count; i++)
            {
                var index = pairs[i].IndexOf('=');
                var name = index < 0 ? pairs[i] : pairs[i].Substring(0, index);
                if (name == key)
                {
                    pairs[i] = key + "=" + value;
                    found = true;
                }
            }
            if (!found)
            {
                pairs.Add(key + "=" + value);
            }
            return url.Substring(0, start + 1) + String.Join("&", pairs);
        }
    }
}
