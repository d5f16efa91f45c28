using CommunityToolkit.Maui.Core.Views;
using Microsoft.Maui.Graphics;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controls;
using Xunit;

namespace TelviNix.Tests.Controls;

/// <summary>
/// The signature pad of the delivery and maintenance screens. (GetSignatureData with strokes needs
/// a display: on plain net10.0 MAUI's DeviceDisplay reports density 0, so no image is drawn here.)
/// </summary>
public class SignatureControlTests
{
    private static SignatureData Signature(int lines) => new()
    {
        Lines = Enumerable.Range(0, lines).Select(i => new DrawingLine { Points = { new PointF(i, 0), new PointF(i + 5, 9) } }).ToList()
    };

    /// <summary>
    /// A stored signature replaces what is on the pad; one with no strokes, or none, leaves it empty.
    /// </summary>
    [Theory]
    [InlineData(2, true)]
    [InlineData(0, false)]
    [InlineData(null, false)]
    public void SettingASignatureReplacesThePadsStrokes(int? lines, bool entered)
    {
        var pad = new SignatureControl();
        pad.SetSignatureData(Signature(3));

        pad.SetSignatureData(lines is { } count ? Signature(count) : null);

        Assert.Equal(entered, pad.IsSignatureEntered);
    }

    [Fact]
    public async Task AClearedPadHoldsNoSignature()
    {
        var pad = new SignatureControl();
        pad.SetSignatureData(Signature(1));

        pad.ClearSignature();

        Assert.False(pad.IsSignatureEntered);
        Assert.Null(await pad.GetSignatureData());
    }
}
