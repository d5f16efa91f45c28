/*
 * Disposable bitmap exposing its size and per-pixel reads as int values.
 */
namespace TelviNix.Mobile.Infrastructure.Graphics;

public interface IBitmap : IDisposable
{
    int Height { get; }
    int Width { get; }
    int GetPixel(int x, int y);
}
