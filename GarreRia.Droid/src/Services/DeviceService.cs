/*
 * Answers Android device and app queries. It reports a fixed platform type, reads package version
 * data, reads and clears WebView cookies, stores key-value settings in one shared-preferences
 * file, and opens URLs through view intents. Most members resolve the current top activity from
 * MvvmCross on every call and cache nothing, so they need a live activity when called. Each Set
 * method writes a value that its matching Get method reads back from the same file under the same
 * key. Missing keys read as false, 0 or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Android.Content;
using Android.Provider;
using Android.Webkit;
using GarreRia.Services;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Platform;

namespace GarreRia.Droid.Services
{
    public class DeviceService : IDeviceService
    {
        /// <summary>
        /// Every getter and setter uses this file name. Renaming it leaves values saved under the
        /// old name unreachable.
        /// </summary>
        const string SHAREDPREFERENCES_NAME = "affi_first_pref";

        public DeviceType DeviceType
        {
            get
            {
                return DeviceType.Android;
            }
        }

        /// <summary>
        /// This and the other two IsEvaluate flags are constant false on this platform.
        /// </summary>
        public bool IsEvaluateAuthenticate => false;

        public bool IsEvaluateFaceAuthenticate => false;

        public int VersionCode
        {
            get
            {
                var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
                var activity = mvxCurrentTopActivity.Activity;
                try
                {
                    // Flags 0 asks only for the basic package info, which includes the version
                    // fields.
                    var info = activity.PackageManager.GetPackageInfo(activity.PackageName, 0);
                    return info.VersionCode;
                }
                catch (Exception exception)
                {
                    Mvx.Error("Get VersionCode : {0}", exception.StackTrace);
                }

                // Reached only when the lookup threw. Callers then get 0, which they cannot tell
                // apart from a real version code of 0.
                return 0;
            }
        }

        public string VersionName
        {
            get
            {
                var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
                var activity = mvxCurrentTopActivity.Activity;

                try
                {
                    var info = activity.PackageManager.GetPackageInfo(activity.PackageName, 0);
                    return info.VersionName;
                }
                catch (Exception exception)
                {
                    Mvx.Error("Get VersionName : {0}", exception.StackTrace);
                }
                // Returned only after the lookup threw, so callers always get a non-null version
                // string.
                return "0.0.0";
            }
        }

        public string PackageName
        {
            get
            {
                var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
                var activity = mvxCurrentTopActivity.Activity;
                return activity.PackageName;
            }
        }
        public bool IsEvaluateFaceIdAuthenticate => false;

        public void ClearCookie(string host)
        {
            // The host argument is not used here. Every cookie in the shared CookieManager store
            // is removed, whatever its host.
            CookieManager.Instance.RemoveAllCookie();
        }

        /// <summary>
        /// Parses the Cookie header string that CookieManager keeps for the host into name/value
        /// Cookie objects. Only name and value are set, with no domain or path. A null or empty
        /// header gives an empty list rather than null.
        /// </summary>
        public List<Cookie> GetCookieList(string host)
        {
            var listCookies = new List<Cookie>();
            var cookie = CookieManager.Instance.GetCookie(host);
            if (string.IsNullOrEmpty(cookie))
            {
                return listCookies;
            }
            // The header separates cookies with "; ", so items are split on the semicolon and
            // trimmed, e.g. "a=1; b=2" gives values "1" and "2".
            var cookies = cookie.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in cookies)
            {
                // Only the first two parts are used; a value that itself contains '=' is cut at
                // that sign, and an item without '=' is skipped.
                var keyValuePairs = item.Trim().Split('=');
                if (keyValuePairs.Length < 2)
                {
                    continue;
                }
                listCookies.Add(new Cookie(keyValuePairs[0], keyValuePairs[1]));
                // Only the cookie name is traced; the value is not logged.
                Mvx.Trace("========NEW COOKIES======");
                Mvx.Trace(keyValuePairs[0]);
            }
            return listCookies;
        }

        /// <summary>
        /// Reads use Private mode while writes use MultiProcess, but both open the same named file.
        /// A missing key returns false.
        /// </summary>
        public bool GetDefaultsBool(string key)
        {
            var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = mvxCurrentTopActivity.Activity;
            var prefs = activity.GetSharedPreferences(SHAREDPREFERENCES_NAME, FileCreationMode.Private);
            return prefs.GetBoolean(key, false);
        }

        public void SetDefaultsBool(string key, bool value)
        {
            var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = mvxCurrentTopActivity.Activity;
            var prefs = activity.GetSharedPreferences(SHAREDPREFERENCES_NAME, FileCreationMode.MultiProcess);
            var prefEditor = prefs.Edit();
            prefEditor.PutBoolean(key, value);
            // Commit writes synchronously, so a Get right after this sees the value. Its success
            // result is ignored.
            prefEditor.Commit();
        }

        public int GetDefaultsInteger(string key)
        {
            var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = mvxCurrentTopActivity.Activity;
            var prefs = activity.GetSharedPreferences(SHAREDPREFERENCES_NAME, FileCreationMode.Private);
            // A missing key returns 0, the same as a stored 0.
            return prefs.GetInt(key, 0);
        }

        public void SetDefaultsInteger(string key, int value)
        {
            var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = mvxCurrentTopActivity.Activity;
            var prefs = activity.GetSharedPreferences(SHAREDPREFERENCES_NAME, FileCreationMode.MultiProcess);
            var prefEditor = prefs.Edit();
            prefEditor.PutInt(key, value);
            prefEditor.Commit();
        }


        public float GetDefaultsFloat(string key)
        {
            var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = mvxCurrentTopActivity.Activity;
            var prefs = activity.GetSharedPreferences(SHAREDPREFERENCES_NAME, FileCreationMode.Private);
            return prefs.GetFloat(key, 0);
        }

        public void SetDefaultsFloat(string key, float value)
        {
            var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = mvxCurrentTopActivity.Activity;
            var prefs = activity.GetSharedPreferences(SHAREDPREFERENCES_NAME, FileCreationMode.MultiProcess);
            var prefEditor = prefs.Edit();
            prefEditor.PutFloat(key, value);
            prefEditor.Commit();
        }

        /// <summary>
        /// The value is stored as a float, so precision is lost. For example,
        /// SetDefaultsDouble(key, 0.1) reads back here as 0.10000000149011612. Because this key
        /// holds a float, GetDefaultsFloat on the same key reads the same value.
        /// </summary>
        public double GetDefaultsDouble(string key)
        {
            var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = mvxCurrentTopActivity.Activity;
            var prefs = activity.GetSharedPreferences(SHAREDPREFERENCES_NAME, FileCreationMode.Private);
            return prefs.GetFloat(key, 0);
        }

        public void SetDefaultsDouble(string key, double value)
        {
            var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = mvxCurrentTopActivity.Activity;
            var prefs = activity.GetSharedPreferences(SHAREDPREFERENCES_NAME, FileCreationMode.MultiProcess);
            var prefEditor = prefs.Edit();
            // This narrowing cast is where the double loses precision.
            prefEditor.PutFloat(key, (float)value);
            prefEditor.Commit();
        }


        public string GetDefaultsString(string key)
        {
            var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = mvxCurrentTopActivity.Activity;
            var prefs = activity.GetSharedPreferences(SHAREDPREFERENCES_NAME, FileCreationMode.Private);
            // A missing key returns string.Empty, not null.
            return prefs.GetString(key, string.Empty);
        }

        public void SetDefaultsString(string key, string value)
        {
            var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = mvxCurrentTopActivity.Activity;
            var prefs = activity.GetSharedPreferences(SHAREDPREFERENCES_NAME, FileCreationMode.MultiProcess);
            var prefEditor = prefs.Edit();
            prefEditor.PutString(key, value);
            prefEditor.Commit();
        }

        /// <summary>
        /// Opens another app through a URL scheme by sending a view intent. The completion callback
        /// runs synchronously before this method returns. It gets true if starting the activity did
        /// not throw. It gets false if it threw, for example when no installed app handles the
        /// scheme.
        /// </summary>
        public void GoInstalledAPPByURL(string urlSchemel, Action<bool> completion)
        {
            var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = mvxCurrentTopActivity.Activity;
            Android.Net.Uri uri = Android.Net.Uri.Parse(urlSchemel);
            Intent launchIntent = new Intent(Intent.ActionView, uri);
            // NewTask plus ClearTop starts the target in its own task and clears activities above
            // it if it is already running.
            launchIntent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
            try
            {
                // Request code 0 is passed, but nothing here reads the result.
                activity.StartActivityForResult(launchIntent, 0);
                completion(true);
            }
            catch (System.Exception e)
            {
                Mvx.Trace(MvvmCross.Platform.Platform.MvxTraceLevel.Error, e.StackTrace);
                completion(false);
            }
        }

        /// <summary>
        /// Returns false at once for a null or empty URL, without resolving an activity. Otherwise
        /// it returns whether StartActivity ran without throwing.
        /// </summary>
        public bool OpenUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }
            try
            {
                // Resolution sits inside the try, so a failure to get the top activity also gives
                // false instead of an exception.
                var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
                var activity = mvxCurrentTopActivity.Activity;
                Android.Net.Uri uri = Android.Net.Uri.Parse(url);
                Intent intent = new Intent(Intent.ActionView, uri);
                activity.StartActivity(intent);
            }
            catch (Exception e)
            {
                Mvx.Trace(MvvmCross.Platform.Platform.MvxTraceLevel.Error, e.StackTrace);
                return false;
            }
            return true;
        }
    }
}
