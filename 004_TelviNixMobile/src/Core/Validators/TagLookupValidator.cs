/*
 * Decides what a tag lookup should do with a scanned asset, depending on the validation strategy.
 * The default path stops on an asset already entered in this session or earlier. The
 * delivery-complaint path accepts such repeats at once; otherwise it checks the asset against the
 * current action's delivery assets through a specification resolved from the container. Rejections
 * call notifyUser with false and show a toast, while the repeat-accept path calls it with true.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Core.Validators;

public class TagLookupValidator
{
    private readonly IAdapter adapter;
    private readonly ValidationStrategy validationStrategy;
    private readonly List<ItemEntryResult> enteredAssets;
    private readonly List<AssetEntry> previouslyEnteredAssets;
    private readonly Action<bool> notifyUser;
    private readonly ValidDeliveryComplaintAssetSpecification validDeliveryComplaintAssetSpecification;

    public TagLookupValidator(IAdapter adapter, ValidationStrategy validationStrategy, List<ItemEntryResult> enteredAssets, List<AssetEntry> previouslyEnteredAssets, Action<bool> notifyUser)
    {
        this.adapter = adapter;
        this.validationStrategy = validationStrategy;
        // A null list is replaced by a private empty one. Otherwise the caller's list is kept, so
        // additions made below are visible to the caller.
        this.enteredAssets = enteredAssets ?? [];
        this.previouslyEnteredAssets = previouslyEnteredAssets ?? [];
        this.notifyUser = notifyUser;
        // Resolved once, at construction, rather than on each lookup.
        this.validDeliveryComplaintAssetSpecification = IoC.Resolve<ValidDeliveryComplaintAssetSpecification>();
    }

    public TagLookupAction GetNextAction(AssetEntry asset)
    {
        if (validationStrategy == ValidationStrategy.DeliveryComplaint)
        {
            return GetComplaintAssetAction(asset);
        }

        return GetDefaultAction(asset);
    }

    private TagLookupAction GetDefaultAction(AssetEntry asset)
    {
        // Entered results are compared through their Asset and earlier entries directly, both with
        // Equals. Either match gives the same toast and stops the lookup.
        if (enteredAssets.Any(ea => ea.Asset.Equals(asset)))
        {
            notifyUser(false);
            adapter.ShowToast(LocalizableStrings.AssetAlreadyAdded.FormatUsing(asset.DisplayName));
            return TagLookupAction.StopLookup;
        }

        if (previouslyEnteredAssets.Any(ae => ae.Equals(asset)))
        {
            notifyUser(false);
            adapter.ShowToast(LocalizableStrings.AssetAlreadyAdded.FormatUsing(asset.DisplayName));
            return TagLookupAction.StopLookup;
        }

        return TagLookupAction.ContinueLookup;
    }

    private TagLookupAction GetComplaintAssetAction(AssetEntry asset)
    {
        if (enteredAssets.Any(ea => ea.Asset.Equals(asset)) || previouslyEnteredAssets.Any(ea => ea.Equals(asset)))
        {
            notifyUser(true);
            // Added again even though it is already present, so the entered list can hold the same
            // asset more than once.
            enteredAssets.Add(new ItemEntryResult { Asset = asset });
            return TagLookupAction.ReturnScannedAsset;
        }

        // Reads the assets of AppData.CurrentAction, which must be set when this path runs.
        var specification = new DeliveryComplaintAssetCandidate
        {
            ComplaintAsset = asset,
            DeliveryAssets = AppData.CurrentAction.Assets.Select(a => (IAssetEntry)a).ToList(),
        };

        if (validDeliveryComplaintAssetSpecification.IsSatisfiedBy(specification))
        {
            return TagLookupAction.ContinueLookup;
        }

        // The toast shows the specification's own localized message, not a fixed string.
        notifyUser(false);
        adapter.ShowToast(validDeliveryComplaintAssetSpecification.LocalizedErrorMessage);

        return TagLookupAction.StopLookup;
    }
}
