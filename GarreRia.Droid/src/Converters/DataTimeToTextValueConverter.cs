using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace GarreRia.Droid.Converters
{
    /// <summary>
    /// Shows a date as "yyyy-MM-dd", text that DateTime.Parse reads back in any culture.
    /// </summary>
    public class DataTimeToTextValueConverter : MvxValueConverter<DateTime, string>
    {
        protected override string Convert(DateTime value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        protected override DateTime ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return DateTime.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
