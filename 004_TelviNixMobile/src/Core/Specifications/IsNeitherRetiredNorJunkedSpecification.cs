/*
 * Rejects a proposed asset whose status is Junk or Retired. When the action's lookup entry lists
 * its own allowed statuses, every asset passes this check instead.
 */
using TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using static TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Core.Specifications;

public class IsNeitherRetiredNorJunkedSpecification : ISpecification<EnteredAssetData>
{
    private readonly bool actionHasCustomAssetStatusesAllowed;

    public IsNeitherRetiredNorJunkedSpecification(int actionId)
    {
        // Computed once per instance from the action id, so changes to the lookup after
        // construction are not seen.
        actionHasCustomAssetStatusesAllowed = IoC.Resolve<LookupRepository>().GetMobileActionById(actionId)
            .AllowedStatusesForLookup.HasItems();
    }

    public ValidationResult IsSatisfiedBy(EnteredAssetData enteredAssetData)
    {
        if (actionHasCustomAssetStatusesAllowed)
        {
            return ValidationResult.Valid();
        }

        var asset = enteredAssetData.ProposedAsset;
        return asset.Status is AssetStatus.Junk or AssetStatus.Retired
            ? ValidationResult.Invalid(AllAssetsRetiredOrJunkedMessage)
            : ValidationResult.Valid();
    }
}
