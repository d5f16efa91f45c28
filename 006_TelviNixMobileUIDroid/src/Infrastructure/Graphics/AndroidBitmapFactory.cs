/*
 * Decodes encoded image bytes into Android bitmaps wrapped as IBitmap. It can also scale the
 * result to a target height while keeping the aspect ratio.
 */
using Android.Graphics;
using Android.OS;
using System;
using TelviNix.Mobile.Infrastructure.Graphics;

namespace TelviNix.Mobile.UI.Droid.Infrastructure.Graphics
{
    public class AndroidBitmapFactory : IBitmapFactory
    {
        public IBitmap FromByteArray(byte[] data)
        {
            Bitmap bitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);

            return new AndroidBitmap(bitmap);
        }

        public IBitmap FromByteArray(byte[] data, int targetHeight)
        {
            Bitmap bitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);

            // For a 400×300 image and a targetHeight of 150, the factor is 2, giving 200×150. A
            // targetHeight of 0 throws on this decimal division.
            decimal scaleFactor = (decimal)bitmap.Height / (decimal)targetHeight;

            int width = (int)Math.Floor(bitmap.Width / scaleFactor);
            int height = (int)Math.Floor(bitmap.Height / scaleFactor);

            Bitmap resizedBitmap = Bitmap.CreateScaledBitmap(bitmap, width, height, false);

            return new AndroidBitmap(resizedBitmap);
        }
    }
}
