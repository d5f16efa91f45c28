// Stand-in for Android.Graphics.Color (an ARGB colour value), Typeface and TypefaceStyle, Point and
// SurfaceTexture.
namespace Android.Graphics
{
    public partial struct Color : IEquatable<Color>
    {
        private readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public int ToArgb() => argb;

        public static explicit operator int(Color color) => color.argb;

        public static bool operator ==(Color left, Color right) => left.argb == right.argb;

        public static bool operator !=(Color left, Color right) => left.argb != right.argb;

        public bool Equals(Color other) => argb == other.argb;

        public override bool Equals(object obj) => obj is Color other && Equals(other);

        public override int GetHashCode() => argb;

        public override string ToString() => $"#{unchecked((uint)argb):X8}";

        public static Color Transparent => new Color(0);
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Gray => new Color(unchecked((int)0xFF808080));
        public static Color Orange => new Color(unchecked((int)0xFFFFA500));
        public static Color DarkGreen => new Color(unchecked((int)0xFF006400));
    }

    public partial class Typeface : Java.Lang.Object
    {
        private Typeface()
        {
        }

        public static Typeface Monospace { get; } = new Typeface();
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    public partial class Point : Java.Lang.Object
    {
        public Point()
        {
        }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }

        public int Y { get; set; }
    }

    /// <summary>
    /// A surface that camera frames are drawn to; the host has no camera, so nothing is ever drawn.
    /// </summary>
    public partial class SurfaceTexture : Java.Lang.Object
    {
    }
}

namespace Android.Graphics.Drawables
{
    /// <summary>
    /// Stand-in for Android.Graphics.Drawables.Drawable: something that can be drawn.
    /// </summary>
    public abstract partial class Drawable : Java.Lang.Object
    {
    }

    public partial class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
        }
    }
}
