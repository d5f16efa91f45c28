/*
 * Builds printable bitmaps from raw bytes, optionally with a target height.
 */
namespace TelviNix.Mobile.Infrastructure.Graphics;

public interface IPrintBitmapFactory
{
    IBitmap FromByteArray(byte[] data);
    IBitmap FromByteArray(byte[] data, int targetHeight);
}
