// Stand-in of Android's Android.Webkit, Android.Media, Android.Net, Android.Text, Android.Provider, Android.Database and Android.Icu.Util for building GarreRia off-device: plain, members that the project calls only.
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Android.Webkit
{
    /// <summary>
    /// Loads nothing: loading a page writes its address to standard output.
    /// </summary>
    public class WebView : AbsoluteLayout
    {
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public void LoadUrl(string url)
        {
            Console.WriteLine("[Android] WebView loads: " + url);
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public bool JavaScriptEnabled { get; set; }

        public bool SafeBrowsingEnabled { get; set; }
    }

    /// <summary>
    /// No page is ever loaded off-device, so no site has cookies.
    /// </summary>
    public class CookieManager : Java.Lang.Object
    {
        private CookieManager()
        {
        }

        public static CookieManager Instance { get; } = new CookieManager();

        public void RemoveAllCookie()
        {
        }

        public string GetCookie(string url)
        {
            return null;
        }
    }
}

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        private MediaPlayer()
        {
        }

        public interface IOnCompletionListener
        {
            void OnCompletion(MediaPlayer mp);
        }
    }
}

namespace Android.Net
{
    /// <summary>
    /// An address split as Android does: the scheme before the first ':', the query after the
    /// first '?' (none without one).
    /// </summary>
    public class Uri : Java.Lang.Object
    {
        private readonly string _Text;

        private Uri(string text)
        {
            _Text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public string Scheme
        {
            get
            {
                var colon = _Text.IndexOf(':');
                return colon > 0 ? _Text.Substring(0, colon) : null;
            }
        }

        public string Query
        {
            get
            {
                var question = _Text.IndexOf('?');
                if (question < 0)
                {
                    return null;
                }
                var hash = _Text.IndexOf('#', question);
                return hash < 0 ? _Text.Substring(question + 1) : _Text.Substring(question + 1, hash - question - 1);
            }
        }

        public override string ToString()
        {
            return _Text;
        }
    }
}

namespace Android.Text
{
    public class AfterTextChangedEventArgs : EventArgs
    {
    }
}

namespace Android.Text.Method
{
    public class PasswordTransformationMethod : Java.Lang.Object
    {
    }
}

namespace Android.Provider
{
    public sealed class MediaStore : Java.Lang.Object
    {
        public sealed class Images : Java.Lang.Object
        {
            public sealed class Media : Java.Lang.Object
            {
                /// <summary>
                /// Nothing is stored off-device; the image that would go into the photo album is
                /// written to standard output, and its would-be address is returned.
                /// </summary>
                public static string InsertImage(Android.Content.ContentResolver cr, Android.Graphics.Bitmap source, string title, string description)
                {
                    Console.WriteLine("[Android] image saved to the photo album: " + title);
                    return "content://media/external/images/media/" + title;
                }
            }
        }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
    }
}

namespace Android.Icu.Util
{
    public sealed class ULocale : Java.Lang.Object
    {
    }
}
