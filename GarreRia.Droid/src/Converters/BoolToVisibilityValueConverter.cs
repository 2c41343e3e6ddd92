/*
 * MvvmCross binding converter that hides a view when the flag is true, keeping its layout space,
 * and shows it when false.
 */
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace GarreRia.Droid.Converters
{
    public class BoolToVisibilityValueConverter : MvxValueConverter<Boolean, ViewStates>
    {
        protected override ViewStates Convert(Boolean value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? ViewStates.Invisible : ViewStates.Visible;
        }
    }
}
