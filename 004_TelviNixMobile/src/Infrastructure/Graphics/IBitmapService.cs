/*
 * Resizes and compresses images on disk or as PNG bytes in memory, and turns a picked media
 * FileResult into a readable file path.
 */
using Microsoft.Maui.Storage;

namespace TelviNix.Mobile.Infrastructure.Graphics;

public interface IBitmapService
{
    Task ResizeAndCompress(string path, float scaleFactor, int quality);
    Task<byte[]> ResizeAndCompressPng(byte[] data, float scaleFactor, int quality);
    Task<string> GetAccessibleMediaFilePath(FileResult mediaFile);
}
