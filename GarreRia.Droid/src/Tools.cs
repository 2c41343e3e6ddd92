/*
 * Holds small Android helpers: one rebuilds a colour from an integer, the other formats the app's
 * version name and code as one string.
 */
using System;
using Android.Graphics;
using Android.Content.PM;
using Android.OS;
using MvvmCross.Platform;
using MvvmCross.Platform.Trace;
using MvvmCross.Platform.Exceptions;

namespace GarreRia.Droid
{
   public static class Tools
   {
        /// <summary>
        /// Keeps only the red, green and blue parts, and Color.Rgb sets alpha to 255. Thus
        /// 0x80FF0000 becomes fully opaque red.
        /// </summary>
        public static Android.Graphics.Color GetColorFromInteger(int color)
        {
            return Android.Graphics.Color.Rgb(Android.Graphics.Color.GetRedComponent(color),
            Android.Graphics.Color.GetGreenComponent(color), Android.Graphics.Color.GetBlueComponent(color));
        }

        public static String GetAppVersionName(Android.Content.Context context)
        {
            String appVersion = "";
            int appBuild = 0;
            try
            {
                Android.Content.PM.PackageManager manager = context.PackageManager;
                Android.Content.PM.PackageInfo info = manager.GetPackageInfo(context.PackageName, 0);
                appVersion = info.VersionName;
                appBuild = info.VersionCode;
                if (String.IsNullOrEmpty(appVersion))
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
              Mvx.Trace("VersionInfo", new object[] {"Exception", ex });
            }
            // Version name "1.2" with code 5 gives "1.2.5". If the package lookup throws, the
            // trace is logged and the defaults give ".0".
            return String.Format("{0}.{1}", appVersion, appBuild);
        }
    }
}
