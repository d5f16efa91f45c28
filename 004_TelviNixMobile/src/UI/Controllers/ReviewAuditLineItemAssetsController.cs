/*
 * Shows the assets recorded against one audit line item and lets the user switch between a found
 * list and a missing list, remove found unique assets, and edit a not-scanned quantity.
 * InitializeAsync wires the adapter callbacks and works out per-product flags once. Each callback
 * then changes the list mode or the current action's assets and ends in RefreshAdapter.
 * RefreshAdapter rebuilds every total, note and list from the current action each time, so no
 * asset data is cached between refreshes. Selection and the context menu only apply in the found
 * mode, so switching modes clears the selection.
 */
using CommunityToolkit.Maui;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Mapping;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers;

public class ReviewAuditLineItemAssetsController : BaseModalController<IReviewAuditLineItemAssetsAdapter, ReviewAuditLineItemAssetsController>
{
    readonly IEventTracker eventTracker;

    /// <summary>
    /// Identifies the line item; its Id selects which of the action's assets are mapped on each
    /// refresh.
    /// </summary>
    readonly ProductCode lineItemProductCode;
    /// <summary>
    /// Current list mode; it decides selection, filtering, placeholder text and which notes are
    /// shown.
    /// </summary>
    AuditAssetListMode assetListMode;
    EditNotScannedQuantityComponentController notScannedQuantityComponent;
    /// <summary>
    /// These three flags are computed once in InitializeAsync. An invalid product code forces both
    /// entry flags to false.
    /// </summary>
    bool isNotScannedEntryProhibitedBecauseProductIsFullyTracked;
    bool isInvalidProductCode;
    bool allowNotScannedEntriesForLineItem;

    public ReviewAuditLineItemAssetsController(IReviewAuditLineItemAssetsAdapter adapter, ProductCode lineItemProductCode)
        : base(adapter)
    {
        eventTracker = IoC.Resolve<IEventTracker>();
        this.lineItemProductCode = lineItemProductCode;
    }

    /// <summary>
    /// Constructing the controller is the whole effect; the instance is not stored here.
    /// </summary>
    public static void Create(IReviewAuditLineItemAssetsAdapter adapter, ProductCode lineItemProductCode)
    {
        new ReviewAuditLineItemAssetsController(adapter, lineItemProductCode);
    }

    /// <summary>
    /// Base initialization is awaited first so that Adapter and the base state are ready before the
    /// callbacks are assigned.
    /// </summary>
    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.ViewTitle = LocalizableStrings.ViewTitleReviewAssets;
        Adapter.ItemName = lineItemProductCode.ItemDisplayName;
        Adapter.FoundAssetsSelected = FoundAssetsSelected;
        Adapter.MissingAssetsSelected = MissingAssetsSelected;
        Adapter.DeleteClicked = DeleteClicked;
        Adapter.CancelClicked = CancelClicked;
        Adapter.OnSelectionChanged = SetContextMenu;
        Adapter.Done = Done;

        isInvalidProductCode = Action.IsProductCodeInvalidForAudit(lineItemProductCode.Id);
        allowNotScannedEntriesForLineItem = Action.IsNotScannedEntryAllowedForProductCodeOnAction(lineItemProductCode) && !isInvalidProductCode;
        isNotScannedEntryProhibitedBecauseProductIsFullyTracked = Action.IsNotScannedEntryProhibitedBecauseProductIsFullyTracked(lineItemProductCode) & !isInvalidProductCode;
        // After the quantity component changes a not-scanned quantity, it calls back into
        // RefreshAdapter so the totals follow the edit. Quantities are capped at 99999.
        notScannedQuantityComponent = new EditNotScannedQuantityComponentController(Adapter.EditNotScannedQuantityComponent, Adapter, Action)
        {
            AfterNotScannedQuantityChanged = RefreshAdapter,
            MaxNsQuantityAllowed = 99999,
            ProductCode = lineItemProductCode
        };
        // Runs only after the object initializer has set ProductCode and the callback.
        notScannedQuantityComponent.Initialize();
    }

    /// <summary>
    /// Read again on every access, so it follows whatever action is current. The `as` cast yields
    /// null when the current action isn't an IAuditAction.
    /// </summary>
    static IAuditAction Action => AppData.CurrentAction as IAuditAction;

    /// <summary>
    /// Leaving the missing list clears its selection, because selections only make sense on the
    /// found list.
    /// </summary>
    void FoundAssetsSelected()
    {
        if (assetListMode == AuditAssetListMode.Missing)
        {
            DeselectAllAssets();
        }

        assetListMode = AuditAssetListMode.Entered;
        RefreshAdapter();
    }

    void MissingAssetsSelected()
    {
        if (assetListMode == AuditAssetListMode.Entered)
        {
            DeselectAllAssets();
        }

        assetListMode = AuditAssetListMode.Missing;
        RefreshAdapter();
    }

    void CancelClicked()
    {
        DeselectAllAssets();
        Adapter.ShowContextMenu = false;
    }

    void DeselectAllAssets()
    {
        Adapter.DeselectAllAssets();
    }

    /// <summary>
    /// With nothing selected, only a toast is shown. Otherwise each confirmed entry is matched
    /// against the action's assets by asset id, track number and cross reference. SingleOrDefault
    /// throws if more than one asset matches.
    /// </summary>
    async Task DeleteClicked()
    {
        if (Adapter.SelectedUniques.None())
        {
            Adapter.ShowToast(LocalizableStrings.SelectItemToDeleteErrorMessage);
        }
        else if (await Adapter.ConfirmAsync(LocalizableStrings.ConfirmItemDeleteTitle, LocalizableStrings.ConfirmItemDeleteMessage, LocalizableStrings.Remove, LocalizableStrings.DontRemove))
        {
            foreach (var selectedAsset in Adapter.SelectedUniques)
            {
                var assetToDelete = Action.Assets.SingleOrDefault(ae => ae.Matches(selectedAsset.AssetId, selectedAsset.TrackNum, selectedAsset.CrossRef));
                if (assetToDelete != null)
                {
                    Action.RemoveAsset(assetToDelete);
                }
                // Tracked once per selected entry, whether or not a matching asset was found.
                eventTracker.TrackEvent("Remove Asset from Customer Audit");
            }

            // The selection is cleared before the refresh so that SetContextMenu, at the end of
            // RefreshAdapter, hides the menu.
            DeselectAllAssets();
            SaveCrashRecovery();
            RefreshAdapter();
        }
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        RefreshAdapter();
    }

    /// <summary>
    /// Maps all assets for this product code from the action, then derives the displayed
    /// quantities, notes and filtered list. In the missing mode, selection and not-scanned entry
    /// are turned off.
    /// </summary>
    void RefreshAdapter()
    {
        Adapter.AllowsSelection = assetListMode == AuditAssetListMode.Entered;

        var lineItemAssets = AuditLineItemAssetMapper.MapAll(Action, lineItemProductCode.Id).ToArray();
        Adapter.TotalQuantityFound = lineItemAssets.TotalQuantityFound().ToCultureString();
        Adapter.ExpectedQuantity = lineItemAssets.ExpectedQuantity().ToCultureString();
        Adapter.MissingAssetsQuantity = lineItemAssets.MissingQuantity().ToCultureString();

        Adapter.FoundAssetsNote = GetFoundAssetsNote(lineItemAssets.ToArray());

        var uniqueAssets = lineItemAssets.OfType<AuditLineItemUniqueAsset>().ToArray();
        var lineItemUniqueAssetsForAdapter = GetLineItemAssetsToDisplay(uniqueAssets);
        Adapter.LineItemUniqueAssets = lineItemUniqueAssetsForAdapter;
        Adapter.NoAssetsMessage = lineItemUniqueAssetsForAdapter.Any() ? null : GetNoUniqueAssetsMessage();

        var notScannedAssets = lineItemAssets.OfType<AuditLineItemNotScannedAsset>().ToArray();

        Adapter.AllowNotScannedAssetEntry = assetListMode == AuditAssetListMode.Entered && allowNotScannedEntriesForLineItem;
        Adapter.MissingNotScannedAssetDetails = GetDetailsForMissingNotScannedAssets(notScannedAssets);
        var hasSurpriseFindsOnAction = lineItemAssets.HasSurpriseFindsFromAction();
        var hasUnexpectedNotScannedAssetsOnAction = lineItemAssets.HasUnexpectedNotScannedAssetsFromAction();
        Adapter.ShowUniqueAssetsOnlyNote = assetListMode == AuditAssetListMode.Entered && isNotScannedEntryProhibitedBecauseProductIsFullyTracked;
        Adapter.SurpriseFindAlert = GetSurpriseFindsNote(hasSurpriseFindsOnAction, hasUnexpectedNotScannedAssetsOnAction);
        Adapter.ShowUnexpectedNotScannedIcon = hasUnexpectedNotScannedAssetsOnAction;

        // Runs last so the context menu matches the selection left after the list was rebuilt.
        SetContextMenu();
    }

    /// <summary>
    /// Shown only in the found mode. When both kinds of surprise are present, the combined note
    /// takes priority over either single one.
    /// </summary>
    string GetSurpriseFindsNote(bool hasSurpriseFindsOnAction, bool hasUnexpectedNotScannedAssetsOnAction)
    {
        if (assetListMode == AuditAssetListMode.Missing)
        {
            return null;
        }

        if (hasSurpriseFindsOnAction && hasUnexpectedNotScannedAssetsOnAction)
        {
            return LocalizableStrings.SurpriseFindOrUnexpectedNotScannedIndicatorNote;
        }

        if (hasSurpriseFindsOnAction)
        {
            return LocalizableStrings.AssetIsASurpriseFindIndicatorNote;
        }

        if (hasUnexpectedNotScannedAssetsOnAction)
        {
            return LocalizableStrings.HasUnexpectedNotScannedIndicatorNote;
        }

        return null;
    }

    /// <summary>
    /// Shown only in the missing mode. Missing quantities are summed, so not-scanned entries
    /// missing 2 and 3 give "5", and a total of zero or less gives null.
    /// </summary>
    string GetDetailsForMissingNotScannedAssets(AuditLineItemNotScannedAsset[] notScannedAssets)
    {
        if (assetListMode == AuditAssetListMode.Entered || notScannedAssets.None())
        {
            return null;
        }

        var missingQuantity = notScannedAssets.Sum(nsa => nsa.MissingQuantity);
        if (missingQuantity <= 0)
        {
            return null;
        }

        return LocalizableStrings.CustomerAuditNotScannedQuantityX0.FormatUsing(missingQuantity.ToCultureString());
    }

    void SetContextMenu()
    {
        Adapter.ShowContextMenu = Adapter.SelectedUniques.Any();
    }

    /// <summary>
    /// Only assets with a positive FoundQuantity are counted. With 5 found and 0 surprise finds,
    /// the plain note shows 5. With 3 of 3 as surprise finds, the all-surprise note shows 3, or the
    /// single form if it is 1. With 5 found including 2 surprises, the two-value note shows 5 and
    /// 2. A found total of zero gives no note.
    /// </summary>
    static string GetFoundAssetsNote(IAuditLineItemAsset[] lineItemAssets)
    {
        var enteredAssets = lineItemAssets.Where(a => a.FoundQuantity > 0).ToArray();

        var totalQuantityFound = enteredAssets.QuantityFoundOnServer();
        if (totalQuantityFound == 0)
        {
            return null;
        }

        var totalSurpriseFindQuantity = enteredAssets.SurpriseFindQuantityFromServer();

        if (totalSurpriseFindQuantity == 0)
        {
            return LocalizableStrings.PreviouslyFoundAssetsNoteX0.FormatUsing(totalQuantityFound.ToCultureString());
        }
        else if (totalSurpriseFindQuantity == totalQuantityFound)
        {
            return totalSurpriseFindQuantity == 1
                ? LocalizableStrings.PreviouslyFoundAssetsNoteOneSurpriseFindOnly
                : LocalizableStrings.PreviouslyFoundAssetsNoteAllSurpriseFindsX0.FormatUsing(totalSurpriseFindQuantity.ToCultureString());
        }
        else
        {
            return totalSurpriseFindQuantity == 1
                ? LocalizableStrings.PreviouslyFoundAssetsNoteWithOneSurpriseFindX0.FormatUsing(totalQuantityFound.ToCultureString())
                : LocalizableStrings.PreviouslyFoundAssetsNoteWithSurpriseFindsX0X1.FormatUsing(totalQuantityFound.ToCultureString(), totalSurpriseFindQuantity.ToCultureString());
        }
    }

    /// <summary>
    /// Filtered by the current mode and sorted by track number and then cross reference, so the
    /// order is stable across refreshes.
    /// </summary>
    List<AuditLineItemUniqueAsset> GetLineItemAssetsToDisplay(IEnumerable<AuditLineItemUniqueAsset> lineItemAssets)
    {
        return lineItemAssets
            .Where(a => a.ShouldDisplayOnUniqueAssetList(assetListMode))
            .OrderBy(a => a.TrackNum)
            .ThenBy(a => a.CrossRef)
            .ToList();
    }

    /// <summary>
    /// The conditions are checked in priority order. The missing mode wins, then an invalid product
    /// code, then a line item that disallows not-scanned entries. The generic placeholder is used
    /// only when none of these apply.
    /// </summary>
    string GetNoUniqueAssetsMessage()
    {
        if (assetListMode == AuditAssetListMode.Missing)
        {
            return LocalizableStrings.PlaceholderNoMissingAssets;
        }
        else if(isInvalidProductCode)
        {
            return LocalizableStrings.InvalidProductAssetEntryNotAllowed;
        }
        else if (!allowNotScannedEntriesForLineItem)
        {
            return LocalizableStrings.PlaceholderNoFoundAssets;
        }

        return LocalizableStrings.PlaceholderNoUniqueAssetsFound;
    }

    /// <summary>
    /// Selection is cleared before the modal is dismissed.
    /// </summary>
    void Done()
    {
        DeselectAllAssets();
        Adapter.CancelAndDismiss();
    }
}
