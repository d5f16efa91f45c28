/*
 * Decodes image bytes into IBitmap wrappers, either at their original size or scaled to a given
 * height.
 */
using Android.Graphics;
using TelviNix.Mobile.Infrastructure.Graphics;

namespace TelviNix.Mobile.UI.Droid.Infrastructure.Graphics
{
    public class AndroidPrintBitmapFactory : IPrintBitmapFactory
    {
        public IBitmap FromByteArray(byte[] data)
        {
            var bitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);
            return new AndroidBitmap(bitmap);
        }

        public IBitmap FromByteArray(byte[] data, int targetHeight)
        {
            var bitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);

            // The scale factor is the original height over targetHeight, applied to both sides.
            // Example: 400×200 with targetHeight 100 gives factor 2 and 200×100. Width is raised
            // to at least 8 px, height is not. A targetHeight of 0 throws on the decimal division.
            decimal originalAspectRatio = (decimal)bitmap.Height / targetHeight;
            int targetWidth = (int)Math.Floor((decimal)bitmap.Width / originalAspectRatio);
            int newHeight = (int)Math.Floor((decimal)bitmap.Height / originalAspectRatio);
            targetWidth = targetWidth < 8 ? 8 : targetWidth;

            var scaledBitmap = Bitmap.CreateScaledBitmap(bitmap, targetWidth, newHeight, false);

            return new AndroidBitmap(scaledBitmap);
        }
    }
}
