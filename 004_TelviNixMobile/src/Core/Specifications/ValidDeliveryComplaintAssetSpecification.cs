using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A complaint asset may be taken unless another asset of the delivery is stopped or misses
/// required properties; delivery assets with the complaint asset's tag or serial number do not
/// count against it.
/// </summary>
public class ValidDeliveryComplaintAssetSpecification
{
    public string LocalizedErrorMessage { get; private set; }

    public bool IsSatisfiedBy(DeliveryComplaintAssetCandidate candidate)
    {
        LocalizedErrorMessage = null;

        var tag = candidate.ComplaintAsset.TagValueOrDefault();
        var serialNumber = candidate.ComplaintAsset.SerialNumber;
        var otherAssets = (candidate.DeliveryAssets ?? new List<IAssetEntry>()).OfType<AssetEntry>()
            .Where(a => !tag.HasValue() || a.TagValueOrDefault() != tag)
            .Where(a => !serialNumber.HasValue() || a.SerialNumber != serialNumber)
            .ToArray();

        if (otherAssets.AlreadyHasAssetWithValueFor(CustomAssetInfoTypeIds.StoppedReason))
        {
            LocalizedErrorMessage = LocalizableStrings.MaintenanceActionAlreadyHasStoppedAsset;
            return false;
        }

        if (otherAssets.Any(a => a.MissingPropertyFieldIds.HasItems()))
        {
            LocalizedErrorMessage = LocalizableStrings.ActionAlreadyHasAssetWithMissingProperties;
            return false;
        }

        return true;
    }
}

/// <summary>
/// The asset of a delivery complaint and the assets of the delivery it is checked against.
/// </summary>
public class DeliveryComplaintAssetCandidate
{
    public AssetEntry ComplaintAsset { get; set; }

    public List<IAssetEntry> DeliveryAssets { get; set; }
}
