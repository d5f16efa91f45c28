// Stand-in of CommunityToolkit.Maui (not served here): the members that the parts call, on Microsoft.Maui.Controls.
using Microsoft.Maui.Graphics;

namespace CommunityToolkit.Maui.Core.Extensions;

/// <summary>Copies of a colour with one channel replaced; the value is clamped to 0..1.</summary>
public static class ColorConversionExtensions
{
    public static Color WithRed(this Color color, double red) => new(Clamp(red), color.Green, color.Blue, color.Alpha);

    public static Color WithGreen(this Color color, double green) => new(color.Red, Clamp(green), color.Blue, color.Alpha);

    public static Color WithBlue(this Color color, double blue) => new(color.Red, color.Green, Clamp(blue), color.Alpha);

    static float Clamp(double value) => (float)Math.Clamp(value, 0, 1);
}
