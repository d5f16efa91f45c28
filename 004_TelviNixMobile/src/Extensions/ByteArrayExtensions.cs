/*
 * Converts between byte arrays and text: uppercase hex, a hex round trip that turns each byte into
 * a character, parsing hex back into bytes, and Base64. ToHexThenString builds on ToHex and
 * HexToDigit, and the other converters stand alone. When None reports no bytes, the hex methods
 * return null.
 */
using System;
using System.Text;

namespace TelviNix.Mobile.Extensions
{
    public static class ByteArrayExtensions
    {
        public static string ToHex(this byte[] bytes)
        {
            if (bytes.None())
            {
                return null;
            }

            var result = new StringBuilder(bytes.Length * 2);

            foreach (var b in bytes)
            {
                // X2 writes two uppercase digits per byte, so byte 10 becomes "0A" and the
                // capacity of Length * 2 is exact.
                result.AppendFormat("{0:X2}", b);
            }

            return result.ToString();
        }

        public static string ToHexThenString(this byte[] bytes)
        {
            if (bytes.None())
            {
                return null;
            }

            var hex = bytes.ToHex();
            var result = new StringBuilder();
            var hexc = hex.ToCharArray();

            for (var i = 0; i < hexc.Length - 1; i = i + 2)
            {
                // Rebuilds each byte from its two hex digits, so "4" and "1" give 4*16+1 = 65,
                // which is appended as 'A'. Bytes equal to 1 are skipped, and the final text is
                // trimmed of whitespace at both ends.
                var b = HexToDigit(hexc[i], 16) * 16 + HexToDigit(hexc[i + 1], 16);

                if (b == 1)
                {
                    continue;
                }

                result.Append((char)(b));
            }

            return result.ToString().Trim();
        }

        public static byte[] FromHexToByteArray(this string hex)
        {
            if (hex.DoesNotHaveValue())
            {
                return null;
            }

            var NumberChars = hex.Length;
            // Each byte takes two hex characters, so the input needs an even length; "0AFF" gives
            // {10, 255}.
            var bytes = new byte[NumberChars / 2];
            for (var i = 0; i < NumberChars; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }

            return bytes;
        }

        static int HexToDigit(char c, int radix)
        {
            // Parses one character in the given base; a character that is not a digit in that base
            // makes Convert throw.
            return Convert.ToInt32(c.ToString(), radix);
        }

        public static string ToBase64String(this byte[] bytes)
        {
            // Null gives an empty string here, not null as the hex methods give.
            if (bytes == null)
            {
                return string.Empty;
            }

            return Convert.ToBase64String(bytes);
        }
    }
}
