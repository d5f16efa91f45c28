using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using static TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// Validates that the complaint asset does not have an exclusive attribute also associated with an action pending (primarily maintenance actions)
/// If the asset in the complaint is identical to an asset on the current action, the complaint is validated
/// 
/// Asset's "Exclusive attribute" :
///     - Stopped
/// </summary>
public class DoesNotAlreadyHaveAnExclusiveAssetSpecification
{
    private const int StoppedPropertyFieldId = 390;

    public static ValidationResult IsSatisfiedBy(BaseAction action)
    {
        // With no tag, serial or other pending assets, only the action's own assets are checked.
        return IsSatisfiedBy(null, null, action, []);
    }

    public static ValidationResult IsSatisfiedBy(string tag, string serialNumber, BaseAction action, IEnumerable<AssetEntry> otherPendingAssets)
    {
        return IsSatisfiedBy(tag, serialNumber, action.Assets.Concat(otherPendingAssets));
    }

    /// <summary>
    /// The same check over the given pending assets.
    /// </summary>
    public static ValidationResult IsSatisfiedBy(string tag, string serialNumber, IEnumerable<AssetEntry> pendingAssets)
    {
        // Assets matching the given tag or serial are excluded so the asset being checked does not
        // count against itself; a null or empty tag or serial disables that filter.
        var pendingAssetsWithException = pendingAssets
                                    .Where(x => !tag.HasValue() || x.TagValueOrDefault() != tag)
                                    .Where(x => !serialNumber.HasValue() || x.SerialNumber != serialNumber)
                                    .ToArray();
        
        //Recon Complaint has the following asset-specific validations/restrictions. Cannot add a Product Code if:
        //1. The product code asset has a Stopped status.
        if (pendingAssetsWithException.AlreadyHasAssetWithValueFor(StoppedPropertyFieldId))
        {
            return ValidationResult.Invalid(MaintenanceActionAlreadyHasStoppedAsset);
        }

        // Checked after the stopped rule, so an action holding both kinds of asset reports the
        // stopped message.
        if (pendingAssetsWithException.Any(ae => ae.MissingPropertyFieldIds.HasItems()))
        {
            return ValidationResult.Invalid(ActionAlreadyHasAssetWithMissingProperties);
        }

        return ValidationResult.Valid();
    }
}
