// Stand-in of Android's Android.Graphics for building GarreRia off-device: plain, members that the project calls only; nothing is drawn or decoded.
using System;
using System.Globalization;
using Android.Content.Res;

namespace Android.Graphics
{
    /// <summary>
    /// A colour as one ARGB integer.
    /// </summary>
    public struct Color
    {
        private readonly int _Argb;

        public Color(int argb)
        {
            _Argb = argb;
        }

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        public static Color Red => new Color(unchecked((int)0xFFFF0000));

        public static Color Rgb(int red, int green, int blue)
        {
            return new Color(unchecked((int)0xFF000000) | (red & 0xFF) << 16 | (green & 0xFF) << 8 | blue & 0xFF);
        }

        /// <summary>
        /// Reads "#RRGGBB" or "#AARRGGBB", as Android does for hexadecimal colours.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            // Android also accepts colour names such as "red" or "blue", which throw here, and it
            // throws for any hex length other than 7 or 9, while this check lets other lengths
            // reach the parse.
            if (colorString == null || colorString.Length < 7 || colorString[0] != '#')
            {
                throw new ArgumentException("Unknown color: " + colorString);
            }
            var value = uint.Parse(colorString.Substring(1), NumberStyles.HexNumber);
            if (colorString.Length == 7)
            {
                value |= 0xFF000000;
            }
            return new Color(unchecked((int)value));
        }

        public static int GetRedComponent(int color) => (color >> 16) & 0xFF;

        public static int GetGreenComponent(int color) => (color >> 8) & 0xFF;

        public static int GetBlueComponent(int color) => color & 0xFF;
    }

    /// <summary>
    /// Keeps its size and the pixels set on it; nothing is decoded, drawn or scaled.
    /// </summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        private readonly int[] _Pixels;

        internal Bitmap() : this(0, 0)
        {
        }

        private Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
            _Pixels = new int[width * height];
        }

        public int Width { get; }

        public int Height { get; }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            return new Bitmap(width, height);
        }

        /// <summary>
        /// A bitmap of the new size with no pixels set.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            return new Bitmap(dstWidth, dstHeight);
        }

        public void GetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            for (var row = 0; row < height; row++)
            {
                Array.Copy(_Pixels, (y + row) * Width + x, pixels, offset + row * stride, width);
            }
        }

        public void SetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            for (var row = 0; row < height; row++)
            {
                Array.Copy(pixels, offset + row * stride, _Pixels, (y + row) * Width + x, width);
            }
        }

        public sealed class Config : Java.Lang.Object
        {
            private Config()
            {
            }

            public static Config Argb8888 { get; } = new Config();
        }
    }

    /// <summary>
    /// Images are not decoded off-device: every call gives an empty bitmap.
    /// </summary>
    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Resources res, int id)
        {
            return new Bitmap();
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            return new Bitmap();
        }
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap)
        {
        }

        public void DrawCircle(float cx, float cy, float radius, Paint paint)
        {
        }

        public void DrawPath(Path path, Paint paint)
        {
        }

        public int Save()
        {
            return 1;
        }
    }

    public class Paint : Java.Lang.Object
    {
        public bool AntiAlias { get; set; }

        public Color Color { get; set; }

        public float StrokeWidth { get; set; }

        public void SetStyle(Style style)
        {
        }

        public sealed class Style : Java.Lang.Object
        {
            private Style()
            {
            }

            public static Style Stroke { get; } = new Style();
        }
    }

    public class Path : Java.Lang.Object
    {
        public void MoveTo(float x, float y)
        {
        }

        public void LineTo(float x, float y)
        {
        }

        public void SetLastPoint(float dx, float dy)
        {
        }

        public void Reset()
        {
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
    }
}
