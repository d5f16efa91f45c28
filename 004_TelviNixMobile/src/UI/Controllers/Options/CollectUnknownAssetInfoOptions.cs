/*
 * Carries a serial number, a scanned tag and whether a serial number is required, and can build
 * these from an existing asset entry.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class CollectUnknownAssetInfoOptions : IControllerOptions, ICollectBarcodeAndSerialOptions
{
    public string SerialNumber { get; set; }
    public ScannedItem Tag { get; set; }
    public bool SerialNumberRequired { get; set; }

    /// <summary>
    /// When the entry has a tag, it is wrapped in a new ScannedItem that takes the entry's
    /// EnteredAt as its time. The null passed as NullOr's last argument is the value used
    /// otherwise.
    /// </summary>
    public static CollectUnknownAssetInfoOptions CreateFor(AssetEntry assetEntry, bool serialNumberRequired) =>
        new()
        {
            SerialNumber = assetEntry.SerialNumber,
            Tag = assetEntry.Tag.NullOr(tag => new ScannedItem
            {
                Tag = tag,
                EnteredAt = assetEntry.EnteredAt
            }, null),
            SerialNumberRequired = serialNumberRequired
        };
}
