/*
 * Maps a SportId to its parlay menu icon, decoded from the drawable "parlay_menu_<numeric id>" and
 * falling back to "parlay_menu_default". Each decoded Bitmap goes into a static dictionary, so
 * later conversions of the same id return that same Bitmap without another lookup.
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
    public class SportIdToBitmapInParlayConverter : MvxValueConverter<SportId, Bitmap>
    {
        protected override Bitmap Convert(SportId value, Type targetType, object parameter, CultureInfo culture)

        {
            if (!BitmapDict.ContainsKey(value))
            {
                var topActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
                // The enum is cast to its number, so a SportId whose value is 3 looks up
                // "parlay_menu_3".
                var variableName = $"parlay_menu_{(int) value}";
                var resourceId = GetResourceId(variableName, "drawable", topActivity);
                // Covers both a missing name (GetIdentifier returns 0) and a failed lookup (-1).
                if (resourceId <= 0)
                {
                    resourceId = GetResourceId("parlay_menu_default", "drawable", topActivity);
                }
                var rawimg = BitmapFactory.DecodeResource(topActivity.Activity.Resources, resourceId);
                // The ContainsKey check above keeps Add from meeting a duplicate key.
                BitmapDict.Add(value, rawimg);
            }

            return BitmapDict[value];
           
        }

        private static int GetResourceId(string variableName, string resourceName, IMvxAndroidCurrentTopActivity topActivity)
        {
            try
            {
                return topActivity.Activity.Resources.GetIdentifier(variableName, resourceName, topActivity.Activity.PackageName);
            }
            catch (Exception)
            {
                return -1;
            }
        }
        

        /// <summary>
        /// Static, so every converter instance shares it, and entries are never removed.
        /// </summary>
        public static Dictionary<SportId, Bitmap> BitmapDict = new Dictionary<SportId, Bitmap>();

    }
}
