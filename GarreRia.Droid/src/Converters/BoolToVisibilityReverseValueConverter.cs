/*
 * MvvmCross binding converter that shows a view when the bound flag is true and hides it, while
 * keeping its layout space, when false.
 */
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace GarreRia.Droid.Converters
{
    public class BoolToVisibilityReverseValueConverter : MvxValueConverter<Boolean, ViewStates>
    {
        protected override ViewStates Convert(Boolean value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? ViewStates.Visible : ViewStates.Invisible;
        }
    }
}
