using System;
using Android.Graphics;
using Android.Views;

namespace GarreRia.Droid
{
    /// <summary>
    /// Blurred backdrops for the full-screen dialogs and the sport headers. The picture is shrunk
    /// before it is blurred, which keeps the blur cheap; the image view scales it back up.
    /// </summary>
    public static class FastBlurUtil
    {
        const int SCALE = 8;
        const int RADIUS = 8;

        /// <summary>
        /// Blurs what the view shows now. A null view, or one not laid out yet, gives null, and the
        /// dialogs then show no backdrop.
        /// </summary>
        public static Bitmap CreateBlurBitmap(View view)
        {
            if (view == null || view.Width <= 0 || view.Height <= 0)
                return null;

            var bitmap = Bitmap.CreateBitmap(view.Width, view.Height, Bitmap.Config.Argb8888);
            view.Draw(new Canvas(bitmap));
            return CreateBlurBitmap(bitmap);
        }

        /// <summary>
        /// Returns a new bitmap, 1/SCALE of the size of the given one; the given one is left as it
        /// is.
        /// </summary>
        public static Bitmap CreateBlurBitmap(Bitmap bitmap)
        {
            var width = Math.Max(1, bitmap.Width / SCALE);
            var height = Math.Max(1, bitmap.Height / SCALE);
            var small = Bitmap.CreateScaledBitmap(bitmap, width, height, true);

            var pixels = new int[width * height];
            small.GetPixels(pixels, 0, width, 0, 0, width, height);
            // A box blur along the rows and then along the columns comes close to a gaussian blur.
            BoxBlur(pixels, width, height, true);
            BoxBlur(pixels, width, height, false);

            var blurred = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            blurred.SetPixels(pixels, 0, width, 0, 0, width, height);
            return blurred;
        }

        /// <summary>
        /// Replaces each pixel by the mean of the 2 * RADIUS + 1 pixels around it on its row (or
        /// column), channel by channel; past the ends the edge pixel is repeated.
        /// </summary>
        static void BoxBlur(int[] pixels, int width, int height, bool alongRows)
        {
            var lineCount = alongRows ? height : width;
            var length = alongRows ? width : height;
            var step = alongRows ? 1 : width;
            var window = 2 * RADIUS + 1;
            var line = new int[length];
            var sums = new int[4];

            for (var l = 0; l < lineCount; l++)
            {
                var first = alongRows ? l * width : l;
                for (var i = 0; i < length; i++)
                {
                    line[i] = pixels[first + i * step];
                }

                Array.Clear(sums, 0, sums.Length);
                for (var i = -RADIUS; i <= RADIUS; i++)
                {
                    AddPixel(sums, line[Math.Min(Math.Max(i, 0), length - 1)], 1);
                }

                for (var i = 0; i < length; i++)
                {
                    pixels[first + i * step] = (sums[0] / window) << 24 | (sums[1] / window) << 16
                        | (sums[2] / window) << 8 | (sums[3] / window);
                    // The window moves on by one pixel: its first pixel leaves, the next one comes in.
                    AddPixel(sums, line[Math.Max(i - RADIUS, 0)], -1);
                    AddPixel(sums, line[Math.Min(i + RADIUS + 1, length - 1)], 1);
                }
            }
        }

        static void AddPixel(int[] sums, int color, int sign)
        {
            sums[0] += sign * ((color >> 24) & 0xFF);
            sums[1] += sign * ((color >> 16) & 0xFF);
            sums[2] += sign * ((color >> 8) & 0xFF);
            sums[3] += sign * (color & 0xFF);
        }
    }
}
