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
        var result = DoesNotAlreadyHaveAnExclusiveAssetSpecification.IsSatisfiedBy(
            candidate.ComplaintAsset.TagValueOrDefault(),
            candidate.ComplaintAsset.SerialNumber,
            (candidate.DeliveryAssets ?? new List<IAssetEntry>()).OfType<AssetEntry>());

        LocalizedErrorMessage = result.ErrorMessage;
        return result.IsValid;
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
