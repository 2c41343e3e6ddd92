// Stand-in of MvvmCross 5.1's MvvmCross.Binding, .Attributes and .ExtensionMethods for building GarreRia off-device: plain, members that the project calls only.
using System;
using System.Collections;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Binding
{
    public static class MvxBindingTrace
    {
        public static void Trace(MvxTraceLevel level, string message, params object[] args)
        {
            Mvx.Trace(level, message, args);
        }
    }
}

namespace MvvmCross.Binding.Attributes
{
    /// <summary>
    /// Marks a bindable property to be set to null when its binding is cleared; there is no
    /// binding engine here, so it is only a marker.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MvxSetToNullAfterBindingAttribute : Attribute
    {
    }
}

namespace MvvmCross.Binding.ExtensionMethods
{
    /// <summary>
    /// Count and ElementAt over a non-generic IEnumerable (list adapters hold their source that
    /// way).
    /// </summary>
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable enumerable)
        {
            if (enumerable is ICollection collection)
                return collection.Count;
            var count = 0;
            foreach (var item in enumerable)
                count++;
            return count;
        }

        /// <summary>
        /// The item at position, or null when the source is shorter.
        /// </summary>
        public static object ElementAt(this IEnumerable items, int position)
        {
            if (items is IList list)
                return list[position];
            var index = 0;
            foreach (var item in items)
            {
                if (index++ == position)
                    return item;
            }
            return null;
        }
    }
}
