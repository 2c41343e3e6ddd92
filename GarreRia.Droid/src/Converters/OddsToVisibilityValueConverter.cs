/*
 * Hides the odds view when its text equals the fixed marker string and shows it otherwise;
 * Invisible keeps the view's layout space.
 */
using System;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace GarreRia.Droid.Converters
{
    public class OddsToVisibilityValueConverter : MvxValueConverter<string, ViewStates>
    {
        protected override ViewStates Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (value == "关闭") ? ViewStates.Invisible : ViewStates.Visible;
        }
    }
}
