namespace TelviNix.Mobile.Infrastructure.Interfaces;

/// <summary>
/// A colour given by its red, green and blue parts, each from 0 to 255.
/// </summary>
public readonly record struct RgbColor(byte Red, byte Green, byte Blue);
