using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models;

/// <summary>
/// Properties of an Asset required for record creation.
/// </summary>
public interface IRecordCreationAsset
{
    /// <summary>
    /// A type of data input (text, barcode, etc) that is used to look up the Asset.
    /// </summary>
    ScannableValue Tag { get; set; }

    /// <summary>
    /// Manufacturer provided serial number of this asset.
    /// </summary>
    string SerialNumber { get; set; }

    /// <summary>
    /// This is an antiquated field that in the past was used
    /// to time stamp the scanned value. Please use the other
    /// records for times that are more trustworthy.
    /// </summary>
    DateTime TimeEntered { get; set; }

    /// <summary>
    /// A location where the executing device or operator is currently located.  It could be 
    /// where the asset is, especially for things like a bar code scan that looks up the asset
    /// and records the command, or it could be where the command was requested if the asset
    /// is somewhere we don't want to record it.
    /// </summary>
    Geolocation Geolocation { get; set; }
}

/// <summary>
/// Indicates the asset can be specified either by a TId or by a Tag string.
/// </summary>
public interface IRecordCreationAssetWithTId : IRecordCreationAsset
{
    /// <summary>
    /// Table Id assigned to the asset by the system.  
    /// </summary>
    int? TId { get; set; }
}
