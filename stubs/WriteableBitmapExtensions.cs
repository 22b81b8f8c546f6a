// Stand-in for the WriteableBitmapEx library, which NuGet here does not serve: only the members
// that the icon maker calls, for the 32-bit premultiplied (Pbgra32) bitmaps of its layers.

namespace System.Windows.Media.Imaging
{
    public static class WriteableBitmapExtensions
    {
        public enum Interpolation
        {
            NearestNeighbor,
        }

        /// <summary>
        /// Un-premultiplies the stored pixel. Any pixel with no alpha reads as Colors.Transparent.
        /// </summary>
        public static Color GetPixel(this WriteableBitmap bmp, int x, int y)
        {
            var p = new byte[4];
            bmp.CopyPixels(new Int32Rect(x, y, 1, 1), p, 4, 0);
            int a = p[3];
            if (a == 0) return Colors.Transparent;
            return Color.FromArgb(p[3], (byte)((p[2] * 255 + a / 2) / a), (byte)((p[1] * 255 + a / 2) / a), (byte)((p[0] * 255 + a / 2) / a));
        }

        public static void SetPixel(this WriteableBitmap bmp, int x, int y, Color color)
        {
            int a = color.A;
            var p = new byte[] { (byte)((color.B * a + 127) / 255), (byte)((color.G * a + 127) / 255), (byte)((color.R * a + 127) / 255), color.A };
            bmp.WritePixels(new Int32Rect(x, y, 1, 1), p, 4, 0);
        }

        /// <summary>
        /// Returns a new Pbgra32 bitmap at 96 dpi in which each pixel takes the nearest source pixel.
        /// </summary>
        public static WriteableBitmap Resize(this WriteableBitmap bmp, int width, int height, Interpolation interpolation)
        {
            int sourceWidth = bmp.PixelWidth, sourceHeight = bmp.PixelHeight;
            var source = new int[sourceWidth * sourceHeight];
            bmp.CopyPixels(source, sourceWidth * 4, 0);
            var pixels = new int[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    pixels[y * width + x] = source[y * sourceHeight / height * sourceWidth + x * sourceWidth / width];
            var result = new WriteableBitmap(width, height, 96, 96, PixelFormats.Pbgra32, null);
            result.WritePixels(new Int32Rect(0, 0, width, height), pixels, width * 4, 0);
            return result;
        }
    }
}
