// Stand-in of Android's Android.Content, Android.Content.PM and Android.Content.Res for building GarreRia off-device: plain, members that the project calls only.
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    /// <summary>
    /// The application environment. Off-device every context shares one package, one clipboard
    /// and one set of preference files (kept in memory for the life of the process).
    /// </summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string ClipboardService = "clipboard";

        private static readonly Dictionary<string, SharedPreferences> _Preferences = new Dictionary<string, SharedPreferences>();
        private static readonly ClipboardManager _Clipboard = new ClipboardManager();
        private static readonly Resources _Resources = new Resources();
        private static readonly PackageManager _PackageManager = new PackageManager();

        public virtual string PackageName => PackageManager.InstalledPackageName;

        public virtual PackageManager PackageManager => _PackageManager;

        public virtual Resources Resources => _Resources;

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService:
                    return new Android.Views.InputMethods.InputMethodManager();
                case ClipboardService:
                    return _Clipboard;
                default:
                    // Only the input-method and clipboard names give a service here, and every
                    // other name gives null; Android returns a service for each system service
                    // name it supports.
                    return null;
            }
        }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (_Preferences)
            {
                if (!_Preferences.TryGetValue(name, out var preferences))
                {
                    preferences = new SharedPreferences();
                    _Preferences[name] = preferences;
                }
                return preferences;
            }
        }

        /// <summary>
        /// Nothing is started off-device; the action and address that would be started are
        /// written to standard output.
        /// </summary>
        public virtual void StartActivity(Intent intent)
        {
            // Android launches the matching activity here, and throws when no activity can handle
            // the intent.
            Console.WriteLine("[Android] StartActivity: " + intent);
        }

        private sealed class SharedPreferences : ISharedPreferences
        {
            private readonly Dictionary<string, object> _Values = new Dictionary<string, object>();

            public ISharedPreferencesEditor Edit()
            {
                return new Editor(this);
            }

            public string GetString(string key, string defValue) => Get(key, defValue);

            public bool GetBoolean(string key, bool defValue) => Get(key, defValue);

            public int GetInt(string key, int defValue) => Get(key, defValue);

            public float GetFloat(string key, float defValue) => Get(key, defValue);

            private T Get<T>(string key, T defValue)
            {
                lock (_Values)
                {
                    return _Values.TryGetValue(key, out var value) ? (T)value : defValue;
                }
            }

            /// <summary>
            /// Collects changes and applies them together on Commit, as an Android editor does.
            /// </summary>
            private sealed class Editor : ISharedPreferencesEditor
            {
                private readonly SharedPreferences _Owner;
                private readonly Dictionary<string, object> _Changes = new Dictionary<string, object>();

                public Editor(SharedPreferences owner)
                {
                    _Owner = owner;
                }

                public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);

                public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

                public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

                public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);

                public bool Commit()
                {
                    lock (_Owner._Values)
                    {
                        foreach (var change in _Changes)
                        {
                            if (change.Value == null)
                            {
                                _Owner._Values.Remove(change.Key);
                            }
                            else
                            {
                                _Owner._Values[change.Key] = change.Value;
                            }
                        }
                    }
                    // The changes live only in this process's memory, and Commit always returns
                    // true; Android writes them to storage and returns false when that write
                    // fails.
                    return true;
                }

                private ISharedPreferencesEditor Put(string key, object value)
                {
                    _Changes[key] = value;
                    return this;
                }
            }
        }
    }

    public class ContextWrapper : Context
    {
    }

    public class ContentResolver : Java.Lang.Object
    {
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        private readonly string _Action;

        public Intent()
        {
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            _Action = action;
            Data = uri;
        }

        public Android.Net.Uri Data { get; }

        public string Scheme => Data?.Scheme;

        public Intent AddFlags(ActivityFlags flags)
        {
            // The flags are dropped here, while Android adds them to the intent's flags.
            return this;
        }

        public override string ToString()
        {
            return _Action + " " + Data;
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 67108864,
        NewTask = 268435456,
    }

    public enum FileCreationMode
    {
        Private = 0,
        MultiProcess = 4,
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();

        string GetString(string key, string defValue);

        bool GetBoolean(string key, bool defValue);

        int GetInt(string key, int defValue);

        float GetFloat(string key, float defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutFloat(string key, float value);

        bool Commit();
    }

    public interface IDialogInterface
    {
    }

    public interface IDialogInterfaceOnKeyListener
    {
        bool OnKey(IDialogInterface dialog, [Android.Runtime.GeneratedEnum] Android.Views.Keycode keyCode, Android.Views.KeyEvent e);
    }

    public class ClipboardManager : Java.Lang.Object
    {
        internal ClipboardManager()
        {
        }

        public string Text { get; set; }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
    }

    public enum LaunchMode
    {
        SingleTop = 1,
        SingleTask = 2,
    }

    [Flags]
    public enum PackageInfoFlags
    {
    }

    /// <summary>
    /// Knows one installed package: the app itself.
    /// </summary>
    public class PackageManager : Java.Lang.Object
    {
        internal const string InstalledPackageName = "garreria.droid";

        internal PackageManager()
        {
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // The package name and flags are ignored, and every call gives this fixed version;
            // Android throws a name-not-found exception for a package that is not installed.
            return new PackageInfo { VersionName = "1.0", VersionCode = 1 };
        }
    }

    public class PackageInfo : Java.Lang.Object
    {
        internal PackageInfo()
        {
        }

        public string VersionName { get; internal set; }

        public int VersionCode { get; internal set; }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal Resources()
        {
        }

        /// <summary>
        /// No resource table is loaded off-device, so every name gives 0, Android's answer for a
        /// name it does not know.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            return 0;
        }

        public Android.Util.DisplayMetrics DisplayMetrics
        {
            get
            {
                var metrics = new Android.Util.DisplayMetrics();
                Android.Views.Display.Default.GetMetrics(metrics);
                return metrics;
            }
        }
    }
}
