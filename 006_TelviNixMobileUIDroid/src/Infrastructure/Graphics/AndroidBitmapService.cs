using Android.Graphics;
using Microsoft.Maui.Storage;
using TelviNix.Mobile.Infrastructure.Graphics;
using TelviNix.Mobile.Infrastructure.Interfaces;
using IFileSystem = TelviNix.Mobile.Infrastructure.Interfaces.IFileSystem;

namespace TelviNix.Mobile.UI.Droid.Infrastructure.Graphics
{
    /// <summary>
    /// Shrinks photos and signatures before they are stored or sent.
    /// </summary>
    public class AndroidBitmapService : IBitmapService
    {
        /// <summary>
        /// Scales the image file by scaleFactor and writes it back as a JPEG of the given quality.
        /// </summary>
        public Task ResizeAndCompress(string path, float scaleFactor, int quality)
        {
            return Task.Run(() =>
            {
                var bytes = File.ReadAllBytes(path);
                using var bitmap = Scale(bytes, scaleFactor);
                using var output = File.Create(path);
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, quality, output);
            });
        }

        public Task<byte[]> ResizeAndCompressPng(byte[] data, float scaleFactor, int quality)
        {
            return Task.Run(() =>
            {
                using var bitmap = Scale(data, scaleFactor);
                using var output = new MemoryStream();
                bitmap.Compress(Bitmap.CompressFormat.Png, quality, output);
                return output.ToArray();
            });
        }

        /// <summary>
        /// Copies a picked photo into the app's photos folder, where the app can read it later.
        /// </summary>
        public async Task<string> GetAccessibleMediaFilePath(FileResult mediaFile)
        {
            var folder = IoC.Resolve<IFileSystem>().PhotosPath;
            Directory.CreateDirectory(folder);
            var path = System.IO.Path.Combine(folder, mediaFile.FileName);

            // The photo is read from its file: the camera and gallery hand a file the app may read.
            await using var source = File.OpenRead(mediaFile.FullPath);
            await using var target = File.Create(path);
            await source.CopyToAsync(target);
            return path;
        }

        private static Bitmap Scale(byte[] data, float scaleFactor)
        {
            using var original = BitmapFactory.DecodeByteArray(data, 0, data.Length);
            var width = Math.Max(1, (int)(original.Width * scaleFactor));
            var height = Math.Max(1, (int)(original.Height * scaleFactor));
            return Bitmap.CreateScaledBitmap(original, width, height, true);
        }
    }
}
