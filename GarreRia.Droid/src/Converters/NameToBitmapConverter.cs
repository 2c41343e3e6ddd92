/*
 * Turns a drawable name into a Bitmap by looking the name up in the current top activity's package
 * resources and decoding it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using Android.Graphics;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Droid.Platform;

namespace GarreRia.Droid.Converters
{
    public class NameToBitmapConverter : MvxValueConverter<string, Bitmap>
    {
        protected override Bitmap Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            var topActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
            // Android resource names are lowercase, so "Ball" looks up "pkg:drawable/ball"; the
            // package-qualified name already fixes the type and package.
            var variableName = $"{topActivity.Activity.PackageName}:drawable/{value.ToLower()}";
            var resourceId = GetResourceId(variableName, "drawable", topActivity);
            return BitmapFactory.DecodeResource(topActivity.Activity.Resources, resourceId);
        }

        private static int GetResourceId(string variableName, string resourceName, IMvxAndroidCurrentTopActivity topActivity)
        {
            try
            {
                // GetIdentifier gives 0 for a name that does not exist; -1 comes only from an
                // exception.
                return topActivity.Activity.Resources.GetIdentifier(variableName, resourceName, topActivity.Activity.PackageName);
            }
            catch (Exception)
            {
                return -1;
            }
        }


        public static Dictionary<SportId, Bitmap> BitmapDict = new Dictionary<SportId, Bitmap>();
    }
}
