/*
 * Turns a SportId into the bitmap of its sport icon, decoding each drawable once and caching it in
 * a static dictionary shared by every converter instance. On a cache miss it builds a drawable
 * name from the id's integer value and looks it up in the top activity's package. If the lookup
 * gives no positive id, it uses the default sport icon instead.
 */
using System;
using System.Collections.Generic;
using Android.Graphics.Drawables;
using Android.Views;
using MvvmCross.Platform.Converters;
using Java.Lang;
using GarreRia.Droid.ViewCells;
using Android.Widget;
using Android.Content.Res;
using Android.Content;
using MvvmCross.Platform.Droid.Platform;
using Android.Graphics;
using GarreRia.Models;
using MvvmCross.Platform;
namespace GarreRia.Droid.Converters
{
    public class ImageNameToBitmapConverter : MvxValueConverter<SportId, Bitmap>
    {
        protected override Bitmap Convert(SportId value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!BitmapDict.ContainsKey(value))
            {
                var topActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
                // For example, a SportId whose integer value is 3 looks for the drawable
                // "sport_menu_3".
                string iconName = $"sport_menu_{(int)value}";
                int resourceID = GetResourceId(iconName, "drawable", topActivity);
                // GetIdentifier gives 0 for an unknown name, and GetResourceId gives -1 when the
                // lookup throws; either case falls back here.
                if (resourceID <= 0)
                {
                    resourceID = GetResourceId("sport_menu_default", "drawable", topActivity);
                }
                BitmapDict.Add(value, BitmapFactory.DecodeResource(topActivity.Activity.Resources, resourceID));
            }
            return BitmapDict[value];
        }
		/// <summary>
		/// The cache lives as long as the process and nothing removes entries, so each decoded
		/// bitmap stays in memory.
		/// </summary>
		public static Dictionary<SportId, Bitmap> BitmapDict = new Dictionary<SportId, Bitmap>();
		private static int GetResourceId(string variableName, string resourceName, IMvxAndroidCurrentTopActivity topActivity)
		{
			try
			{
				return topActivity.Activity.Resources.GetIdentifier(variableName, resourceName, topActivity.Activity.PackageName);
			}
			catch (System.Exception)
			{
				// Any failure becomes -1, which the caller treats as not found.
				return -1;
			}
		}
	}
}
