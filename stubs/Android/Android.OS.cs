// Stand-in of Android's Android.OS and Android.Util for building GarreRia off-device: plain, members that the project calls only.
using System;
using Android.Runtime;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
    }

    public interface IBinder
    {
    }

    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    /// <summary>
    /// There is no message loop off-device: posted work runs at once on the calling thread.
    /// </summary>
    public class Handler : Java.Lang.Object
    {
        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            action();
            return true;
        }
    }

    public enum BuildVersionCodes
    {
        OMr1 = 27,
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.OMr1;
        }
    }
}

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; internal set; }

        public int WidthPixels { get; internal set; }

        public int HeightPixels { get; internal set; }
    }

    public enum ComplexUnitType
    {
        Dip = 1,
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            return unit == ComplexUnitType.Dip ? value * metrics.Density : value;
        }
    }

    [Flags]
    public enum Base64Flags
    {
    }

    public static class Base64
    {
        public static byte[] Decode(string str, Base64Flags flags)
        {
            return Convert.FromBase64String(str);
        }
    }
}
