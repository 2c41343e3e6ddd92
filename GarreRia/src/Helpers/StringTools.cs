/*
 * Extension that strips every occurrence of the given separator strings by splitting on them and
 * joining the pieces with nothing between them.
 */
namespace GarreRia.Helpers
{
    public static class StringTools
    {
        public static string RemoveSeparatorString(this string str, string[] separator)
        {
            return string.Join("", str.Split(separator, System.StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
