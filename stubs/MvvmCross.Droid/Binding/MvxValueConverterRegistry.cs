// Stand-in of MvvmCross 5.1's value converter registry for building GarreRia off-device: plain, a dictionary of converters by name.
using System.Collections.Generic;

namespace MvvmCross.Platform.Converters
{
    /// <summary>
    /// The converters that bindings name (WithConversion("OddsToVisibility")), as a setup
    /// registers them.
    /// </summary>
    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string name, IMvxValueConverter converter);

        /// <summary>
        /// The converter registered under the name, or null.
        /// </summary>
        IMvxValueConverter Find(string converterName);
    }

    internal class MvxValueConverterRegistry : IMvxValueConverterRegistry
    {
        private readonly Dictionary<string, IMvxValueConverter> _Converters = new Dictionary<string, IMvxValueConverter>();

        public void AddOrOverwrite(string name, IMvxValueConverter converter)
        {
            _Converters[name] = converter;
        }

        public IMvxValueConverter Find(string converterName)
        {
            return _Converters.TryGetValue(converterName, out var converter) ? converter : null;
        }
    }
}
