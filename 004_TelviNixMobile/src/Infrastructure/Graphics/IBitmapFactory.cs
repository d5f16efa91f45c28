/*
 * Contract for turning a byte array into an IBitmap, with an overload that also takes a target
 * height.
 */
namespace TelviNix.Mobile.Infrastructure.Graphics
{
    public interface IBitmapFactory
    {
        IBitmap FromByteArray(byte[] data);
        IBitmap FromByteArray(byte[] data, int targetHeight);
    }
}
