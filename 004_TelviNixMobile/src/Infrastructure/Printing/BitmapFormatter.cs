/*
 * Converts a bitmap into one bit per pixel, packed eight pixels to a byte and row by row, for the
 * printer's hex mode. It first samples each pixel into an intermediate array that holds 1 for a
 * dot and 0 for blank. PackPixels then folds each row of that array into whole bytes.
 */
using TelviNix.Mobile.Infrastructure.Graphics;

namespace TelviNix.Mobile.Infrastructure.Printing;

public class BitmapFormatter
{
    public static byte[] ConvertToHexModeFormat(IBitmap bitmap)
    {
        int width = bitmap.Width;
        int height = bitmap.Height;

        // One byte per pixel, filled row by row so that index h * width + x holds pixel (x, h);
        // PackPixels depends on this layout.
        byte[] formattedImg = new byte[width * height];
        
        int binBmpData = 0;

        for (int h = 0; h < height; h++)
        {
            int pixel = 0;
            while (pixel < width)
            {
                int color = bitmap.GetPixel(pixel, h);
                // Only the exact values 0 and -1 count as blank; every other color, including one
                // close to white, becomes a dot.
                formattedImg[binBmpData] = (byte)(IsPixelTransparentOrWhite(color) ? 0 : 1);
                pixel++;
                binBmpData++;
            }
        }

        // Rounds the width up to whole bytes: a width of 10 gives 17 / 8 = 2.125, floored to 2
        // bytes per row.
        int bytesPerRow = (int)Math.Floor((decimal)(width + 7) / 8);

        return PackPixels(formattedImg, bytesPerRow, width, height);
    }

    private static bool IsPixelTransparentOrWhite(int pixelValue)
    {
        return pixelValue == 0 || pixelValue == -1;
    }

    private static byte[] PackPixels(byte[] pixels, int bytesPerRow, int width, int height)
    {
        byte[] packedPixels = new byte[bytesPerRow * height];
            
        int packedPixelIndex = 0;

        // The pass where line equals height writes nothing, because start then equals
        // pixels.Length and lineEnd is clamped to that length.
        for (int line = 0; line <= height; line++)
        {
            var start = line * width;

            // Each row starts a new byte: with width 10 the steps begin at offsets 0 and 8, so the
            // second byte holds two pixels and six zero padding bits.
            for (int pixelStart = start, lineEnd = Math.Min((line + 1) * width, pixels.Length); pixelStart < lineEnd; pixelStart += 8)
            {
                byte mask = 0;
                for (int pixelOffset = 0; pixelOffset < 8; pixelOffset++)
                { 
                    // pixel == 1 is the hex mode black dot representation
                    if (pixelStart + pixelOffset < lineEnd && pixels[pixelStart + pixelOffset] == 1)
                    {
                        // Most significant bit first: offset 0 sets 0x80 and offset 7 sets 0x01.
                        mask |= (byte)(1 << (7 - pixelOffset));
                    }
                }

                packedPixels[packedPixelIndex] = mask;
                packedPixelIndex++;
            }
        }

        return packedPixels;
    }
}
