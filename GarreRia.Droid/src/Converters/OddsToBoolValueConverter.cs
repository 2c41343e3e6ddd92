using System;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace GarreRia.Droid.Converters
{
    /// <summary>
    /// Whether there are odds to show: an empty value or the closed marker gives Invisible, any
    /// other value Visible. Invisible keeps the view's layout space, as the odds views do.
    /// </summary>
    public class OddsToBoolValueConverter : MvxValueConverter<string, ViewStates>
    {
        protected override ViewStates Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (string.IsNullOrEmpty(value) || value == "关闭") ? ViewStates.Invisible : ViewStates.Visible;
        }
    }
}
