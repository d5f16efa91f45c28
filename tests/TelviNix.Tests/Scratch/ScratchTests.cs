using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Graphics;
using TelviNix.Mobile.UI.Controls;
using Xunit;
using Xunit.Abstractions;
namespace TelviNix.Tests.Scratch;
public class ScratchTests(ITestOutputHelper output)
{
    [Fact]
    public void Layout()
    {
        var c = new SignatureControl();
        var dv = (DrawingView)c.FindByName("SignatureDrawingView");
        output.WriteLine($"found {dv != null}");
        c.Layout(new Rect(0, 0, 400, 200));
        output.WriteLine($"after Layout {c.Width}x{c.Height} dv {dv?.Width}x{dv?.Height}");
        ((Microsoft.Maui.IView)c).Measure(400, 200);
        ((Microsoft.Maui.IView)c).Arrange(new Rect(0, 0, 400, 200));
        output.WriteLine($"after Arrange {c.Width}x{c.Height} dv {dv?.Width}x{dv?.Height}");
    }
}
