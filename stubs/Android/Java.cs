// Stand-in of the Java.Lang, Java.IO and Javax.* bindings for building GarreRia off-device: plain, members that the project calls only.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public interface ICharSequence
    {
    }

    /// <summary>
    /// Root of every bound Java object. There is no Java VM here, so the handle stays zero
    /// unless a subclass sets one.
    /// </summary>
    public class Object : IJavaObject, IDisposable
    {
        public Object()
        {
        }

        protected Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => typeof(Object);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = value;
        }

        /// <summary>
        /// No Java peer exists off-device, so no handle maps to a managed object.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return null;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return null;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public class Exception : System.Exception
    {
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string _Value;

        public String(string value)
        {
            _Value = value;
        }

        public override string ToString()
        {
            return _Value;
        }
    }

    public sealed class Character : Object
    {
        /// <summary>
        /// Digits give their value, letters 10 to 35 as in Java; anything else gives -1.
        /// </summary>
        public static int GetNumericValue(char c)
        {
            if (c >= '0' && c <= '9')
            {
                return c - '0';
            }
            if (char.IsLetter(c) && c < 128)
            {
                return char.ToLowerInvariant(c) - 'a' + 10;
            }
            return -1;
        }
    }

    public abstract class Enum : Object
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        private readonly string _Path;

        public File(string pathname)
        {
            _Path = pathname;
        }

        public bool Exists()
        {
            return System.IO.File.Exists(_Path) || System.IO.Directory.Exists(_Path);
        }
    }
}

namespace Javax.Security.Auth
{
    public interface IDestroyable
    {
    }
}
