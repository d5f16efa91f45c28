// Stand-in for Android.Graphics.Bitmap, BitmapFactory, Canvas and Paint on top of SkiaSharp (Skia is
// also what draws these on a device): real pixels, decoded from PNG or JPEG bytes, scaled and drawn.
using Android.Content.Res;
using SkiaSharp;

namespace Android.Graphics
{
    public sealed partial class Bitmap : Java.Lang.Object
    {
        internal Bitmap(SKBitmap skia)
        {
            Skia = skia;
        }

        internal SKBitmap Skia { get; private set; }

        public int Width => Skia.Width;

        public int Height => Skia.Height;

        /// <summary>
        /// The pixel's colour as an ARGB value.
        /// </summary>
        public int GetPixel(int x, int y) => unchecked((int)(uint)Skia.GetPixel(x, y));

        public static Bitmap CreateBitmap(int width, int height, Config config) =>
            new Bitmap(new SKBitmap(width, height, SKColorType.Bgra8888, SKAlphaType.Premul));

        public static Bitmap CreateBitmap(Android.Util.DisplayMetrics display, int width, int height, Config config) =>
            CreateBitmap(width, height, config);

        /// <summary>
        /// Scales to the given size; without filtering the nearest source pixel is taken.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap(src.Skia.Resize(
                new SKImageInfo(dstWidth, dstHeight, SKColorType.Bgra8888, SKAlphaType.Premul),
                filter ? new SKSamplingOptions(SKFilterMode.Linear) : new SKSamplingOptions(SKFilterMode.Nearest)));

        /// <summary>
        /// Writes the bitmap encoded as a JPEG or PNG of the given quality (0 to 100).
        /// </summary>
        public bool Compress(CompressFormat format, int quality, System.IO.Stream stream)
        {
            using var image = SKImage.FromBitmap(Skia);
            using var data = image.Encode(format == CompressFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, quality);
            if (data == null)
            {
                return false;
            }

            data.SaveTo(stream);
            return true;
        }

        public sealed partial class CompressFormat : Java.Lang.Object
        {
            private CompressFormat()
            {
            }

            public static CompressFormat Jpeg { get; } = new CompressFormat();

            public static CompressFormat Png { get; } = new CompressFormat();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Skia?.Dispose();
                Skia = null;
            }

            base.Dispose(disposing);
        }

        public sealed partial class Config : Java.Lang.Object
        {
            private Config()
            {
            }

            public static Config Argb8888 { get; } = new Config();
        }
    }

    public static partial class BitmapFactory
    {
        /// <summary>
        /// Decodes PNG, JPEG and the other formats Skia reads; null when the bytes are no image.
        /// </summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var skia = SKBitmap.Decode(new ReadOnlySpan<byte>(data, offset, length));
            return skia == null ? null : new Bitmap(skia);
        }

        /// <summary>
        /// Decodes an image resource of the app (such as a PNG drawable); null for resources that
        /// are no image, such as XML drawables.
        /// </summary>
        public static Bitmap DecodeResource(Resources res, int id)
        {
            var bytes = System.IO.File.ReadAllBytes(res.FilePath(id));
            return DecodeByteArray(bytes, 0, bytes.Length);
        }
    }

    public partial class Paint : Java.Lang.Object
    {
        public Color Color { get; set; } = Color.Black;
    }

    public partial class Canvas : Java.Lang.Object
    {
        private readonly SKCanvas canvas;

        public Canvas(Bitmap bitmap)
        {
            canvas = new SKCanvas(bitmap.Skia);
        }

        private static SKPaint Skia(Paint paint) => new SKPaint
        {
            Color = new SKColor(unchecked((uint)paint.Color.ToArgb())),
            IsAntialias = true
        };

        public void DrawColor(Color color)
        {
            canvas.Clear(new SKColor(unchecked((uint)color.ToArgb())));
            canvas.Flush();
        }

        public void DrawCircle(float cx, float cy, float radius, Paint paint)
        {
            using var skiaPaint = Skia(paint);
            canvas.DrawCircle(cx, cy, radius, skiaPaint);
            canvas.Flush();
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
            using var skiaPaint = Skia(paint);
            canvas.DrawBitmap(bitmap.Skia, left, top, skiaPaint);
            canvas.Flush();
        }
    }
}
