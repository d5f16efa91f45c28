// Stand-in of CommunityToolkit.Maui (not served here): the members that the parts call, on Microsoft.Maui.Controls.
// It holds the lines that the app adds and reads back, and renders them to a PNG; the platform view that hosts it
// hands each line drawn by touch to OnDrawingLineCompleted.
using System.Collections.ObjectModel;
using System.IO.Compression;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Core.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CommunityToolkit.Maui.Views;

/// <summary>A view on which lines are drawn; DrawAction draws extra content under them.</summary>
public class DrawingView : View
{
    public ObservableCollection<DrawingLine> Lines { get; } = [];

    public Action<ICanvas, RectF> DrawAction { get; set; }

    public bool IsMultiLineModeEnabled { get; set; }

    public bool ShouldClearOnFinish { get; set; }

    public Color LineColor { get; set; } = Colors.Black;

    public float LineWidth { get; set; } = 5;

    public event EventHandler<DrawingLineCompletedEventArgs> DrawingLineCompleted;

    /// <summary>
    /// A line drawn to its end: it joins the lines (alone, unless multi-line mode is on), then
    /// DrawingLineCompleted is raised; ShouldClearOnFinish clears the lines afterwards.
    /// </summary>
    public void OnDrawingLineCompleted(DrawingLine lastDrawingLine)
    {
        if (!IsMultiLineModeEnabled)
        {
            Lines.Clear();
        }

        Lines.Add(lastDrawingLine);
        DrawingLineCompleted?.Invoke(this, new DrawingLineCompletedEventArgs(lastDrawingLine));
        if (ShouldClearOnFinish)
        {
            Lines.Clear();
        }
    }

    /// <summary>
    /// Renders the lines as a PNG of the given size in pixels on the background colour. The lines' bounds are scaled,
    /// keeping their aspect, to fit the image. Null when there are no points.
    /// </summary>
    public static Task<Stream> GetImageStream(IEnumerable<DrawingLine> lines, Size imageSize, Color background, CancellationToken token = default)
    {
        var drawn = lines.Where(l => l.Points.Count > 0).ToList();
        int width = (int)Math.Ceiling(imageSize.Width), height = (int)Math.Ceiling(imageSize.Height);
        if (drawn.Count == 0 || width <= 0 || height <= 0)
        {
            return Task.FromResult<Stream>(null);
        }

        var margin = drawn.Max(l => l.LineWidth) / 2;
        var points = drawn.SelectMany(l => l.Points).ToList();
        float minX = points.Min(p => p.X) - margin, minY = points.Min(p => p.Y) - margin;
        float spanX = Math.Max(points.Max(p => p.X) + margin - minX, 1), spanY = Math.Max(points.Max(p => p.Y) + margin - minY, 1);
        var scale = Math.Min(width / spanX, height / spanY);

        var pixels = new byte[width * height * 4];
        for (var i = 0; i < pixels.Length; i += 4)
        {
            SetPixel(pixels, i, background);
        }

        foreach (var line in drawn)
        {
            token.ThrowIfCancellationRequested();
            var radius = Math.Max(line.LineWidth * scale / 2, 0.5f);
            var scaled = line.Points.Select(p => new PointF((p.X - minX) * scale, (p.Y - minY) * scale)).ToList();
            for (var i = 0; i < scaled.Count; i++)
            {
                var from = scaled[Math.Max(i - 1, 0)];
                var to = scaled[i];
                var steps = Math.Max(1, (int)Math.Ceiling(from.Distance(to) * 2));
                for (var s = 0; s <= steps; s++)
                {
                    var t = (float)s / steps;
                    Stamp(pixels, width, height, from.X + (to.X - from.X) * t, from.Y + (to.Y - from.Y) * t, radius, line.LineColor);
                }
            }
        }

        return Task.FromResult<Stream>(new MemoryStream(EncodePng(pixels, width, height)));
    }

    static void Stamp(byte[] pixels, int width, int height, float cx, float cy, float radius, Color color)
    {
        for (var y = Math.Max(0, (int)(cy - radius)); y <= Math.Min(height - 1, (int)(cy + radius)); y++)
        {
            for (var x = Math.Max(0, (int)(cx - radius)); x <= Math.Min(width - 1, (int)(cx + radius)); x++)
            {
                if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= radius * radius)
                {
                    SetPixel(pixels, (y * width + x) * 4, color);
                }
            }
        }
    }

    static void SetPixel(byte[] pixels, int offset, Color color)
    {
        pixels[offset] = (byte)(color.Red * 255);
        pixels[offset + 1] = (byte)(color.Green * 255);
        pixels[offset + 2] = (byte)(color.Blue * 255);
        pixels[offset + 3] = (byte)(color.Alpha * 255);
    }

    static byte[] EncodePng(byte[] rgba, int width, int height)
    {
        using var raw = new MemoryStream();
        using (var zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
        {
            for (var y = 0; y < height; y++)
            {
                zlib.WriteByte(0); // no filter
                zlib.Write(rgba, y * width * 4, width * 4);
            }
        }

        using var png = new MemoryStream();
        png.Write([0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A]);
        var header = new byte[13];
        WriteBigEndian(header, 0, (uint)width);
        WriteBigEndian(header, 4, (uint)height);
        header[8] = 8; // bits per channel
        header[9] = 6; // RGBA
        WriteChunk(png, "IHDR", header);
        WriteChunk(png, "IDAT", raw.ToArray());
        WriteChunk(png, "IEND", []);
        return png.ToArray();
    }

    static void WriteChunk(Stream png, string type, byte[] data)
    {
        var buffer = new byte[12 + data.Length];
        WriteBigEndian(buffer, 0, (uint)data.Length);
        for (var i = 0; i < 4; i++)
        {
            buffer[4 + i] = (byte)type[i];
        }

        data.CopyTo(buffer, 8);
        WriteBigEndian(buffer, 8 + data.Length, Crc32(buffer, 4, 4 + data.Length));
        png.Write(buffer);
    }

    static void WriteBigEndian(byte[] buffer, int offset, uint value)
    {
        buffer[offset] = (byte)(value >> 24);
        buffer[offset + 1] = (byte)(value >> 16);
        buffer[offset + 2] = (byte)(value >> 8);
        buffer[offset + 3] = (byte)value;
    }

    static uint Crc32(byte[] data, int offset, int count)
    {
        var crc = 0xFFFFFFFFu;
        for (var i = offset; i < offset + count; i++)
        {
            crc ^= data[i];
            for (var bit = 0; bit < 8; bit++)
            {
                crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
        }

        return ~crc;
    }
}
