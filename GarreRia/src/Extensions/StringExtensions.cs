using System;

namespace GarreRia.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// True when the string starts with prefix (ordinal); a null string has no prefix.
        /// </summary>
        public static bool HasPrefix(this string str, string prefix)
        {
            return str != null && str.StartsWith(prefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// The string without its leading prefix, e.g. "o123" with "o" gives "123"; a string
        /// without the prefix is returned as it is.
        /// </summary>
        public static string IdWithPrefix(this string str, string prefix)
        {
            return str.HasPrefix(prefix) ? str.Substring(prefix.Length) : str;
        }

        /// <summary>
        /// Normalises a raw odds id so that it equals the id of an update head ("o123" and "123"
        /// both give "123"). A null or empty id gives "0", the id of no selection.
        /// </summary>
        public static string OddsIdValue(this string str)
        {
            if (String.IsNullOrEmpty(str))
            {
                return "0";
            }
            return str.Trim().IdWithPrefix("o");
        }
    }
}
