/*
 * Shows the odds view only when its text equals the fixed marker string and hides it otherwise,
 * the inverse of OddsToVisibilityValueConverter.
 */
using System;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace GarreRia.Droid.Converters
{
    public class OddsToVisibilityReverseValueConverter : MvxValueConverter<string, ViewStates>
    {
        protected override ViewStates Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (value == "关闭") ? ViewStates.Visible : ViewStates.Invisible;
        }
    }
}
