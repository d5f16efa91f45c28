/*
 * Wraps an Android Bitmap as IBitmap, forwarding size and pixel reads, where GetPixel returns the
 * packed ARGB colour int, and disposes the bitmap on Dispose.
 */
using TelviNix.Mobile.Infrastructure.Graphics;

namespace TelviNix.Mobile.UI.Droid.Infrastructure.Graphics
{
    public class AndroidBitmap : IBitmap
    {
        private readonly Android.Graphics.Bitmap bitmap;

        public AndroidBitmap(Android.Graphics.Bitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        public int Height => bitmap.Height;

        public int Width => bitmap.Width;

        public int GetPixel(int x, int y)
        {
            return bitmap.GetPixel(x, y);
        }

        public void Dispose()
        {
            bitmap?.Dispose();
        }
    }
}
