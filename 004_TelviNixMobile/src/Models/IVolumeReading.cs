namespace TelviNix.Mobile.Models;

/// <summary>
/// A simple interface that represents a volume measurement (represented in liters)
/// </summary>
public interface IVolumeReading
{
    /// <summary>
    /// Volume in liters.
    /// </summary>
    decimal VolumeFilled { get; }
}
