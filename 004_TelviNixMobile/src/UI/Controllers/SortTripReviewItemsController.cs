/*
 * Drives a modal screen that lists a sort trip's loaded items and lets the user select, delete or
 * reclassify them. Initialization wires the adapter's callbacks for scan, selection, delete,
 * cancel, reclassify and done, then loads trip details through UpdateItems. UpdateItems replaces
 * both allEnteredItems and the adapter's list, and deletions and successful reclassifications
 * reload the list the same way. Scans, whether from the scan modal or from hardware, select the
 * first item whose DisplayName equals the tag value. The initialized and hasLoadedData flags let a
 * network reconnect retry the load, but only after initialization has finished and only while no
 * load has yet succeeded.
 */
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.RestApi.Interface.Common;
using AssetEntryService = TelviNix.Mobile.UI.Controllers.Services.AssetEntryService;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Modal controller over an ISortTripReviewItemsAdapter; all user feedback goes through the adapter
/// as toasts, error dialogs and progress indicators.
/// </summary>
public class SortTripReviewItemsController : BaseModalController<ISortTripReviewItemsAdapter, SortTripReviewItemsController>
{
    private readonly LocationsService locationsService;
    private readonly IPreferencesManager preferencesManager;
    private readonly DeviceConfig deviceConfig;
    private readonly SortTripReviewItemsOptions options;
    private readonly ReclassifyService reclassifyService;
    private readonly AssetsService assetsService;
    private readonly AssetEntryService assetEntryService;
    private readonly INetworkStatusProvider networkStatusProvider;
    private readonly IEventTracker eventTracker;
    private readonly INavigationProvider navigationProvider;
    private readonly SortTripReviewItemsOrderer sortTripReviewItemsOrderer;
    /// <summary>
    /// Set to true only after a valid trip-details response and never reset here, so it stays false
    /// while every load attempt has failed.
    /// </summary>
    private bool hasLoadedData;
    /// <summary>
    /// Set only at the end of InitializeAsync, after the first UpdateItems, so reconnect events
    /// that arrive earlier do not trigger a second load.
    /// </summary>
    private bool initialized;

    /// <summary>
    /// Starts empty, so a scan before the first load finds nothing. UpdateItems replaces it as a
    /// whole, and SelectScannedItem passes its indexes to Adapter.SelectEntry, which relies on it
    /// matching the order of Adapter.EnteredItems.
    /// </summary>
    private List<IEnteredItem> allEnteredItems = [];
    /// <summary>
    /// Each access builds a new options object requiring an online lookup with barcode-only key-in;
    /// it is used only for the second asset lookup during reclassification.
    /// </summary>
    private TelviNix.Mobile.UI.Controllers.Options.AssetsEntryOptions ReclassifyScanOptions
    {
        get
        {
            return new TelviNix.Mobile.UI.Controllers.Options.AssetsEntryOptions
            {
                LookupType = TelviNix.Mobile.UI.Controllers.Options.LookupTypes.OnlineLookupRequired,
                PreferredKeyInMode = TelviNix.Mobile.UI.Controllers.Options.KeyInMode.BarcodeOnly
            };
        }
    }

    /// <summary>
    /// Dependencies are resolved from IoC at construction. The device config is read once here, so
    /// config changes made after this point are not seen by this controller. The field entry
    /// service requires the asset to be found.
    /// </summary>
    public SortTripReviewItemsController(ISortTripReviewItemsAdapter adapter, SortTripReviewItemsOptions options)
        : base(adapter)
    {
        this.options = options;
        locationsService = IoC.Resolve<LocationsService>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();

        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        reclassifyService = IoC.Resolve<ReclassifyService>();
        assetsService = IoC.Resolve<AssetsService>();
        networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        eventTracker = IoC.Resolve<IEventTracker>();
        navigationProvider = IoC.Resolve<INavigationProvider>();
        sortTripReviewItemsOrderer = IoC.Resolve<SortTripReviewItemsOrderer>();
        assetEntryService = new AssetEntryService(adapter, new AssetsEntryOptions()
        {
            RequireAssetToBeFound = true
        });
    }

    public static void Create(ISortTripReviewItemsAdapter adapter, SortTripReviewItemsOptions options)
    {
        // Builds the controller through reflection, passing adapter and options to the public
        // constructor.
        Activator.CreateInstance(typeof(SortTripReviewItemsController), adapter, options);
    }

    /// <summary>
    /// The base initialization runs first. The handlers are then assigned, and the list loads last.
    /// Only after that load is initialized set, which opens the reconnect path.
    /// </summary>
    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        if (options.PreselectAssetWithFutureDelivery)
        {
            // Uses AssetWithFutureDeliveryFilter and clears any other selection.
            Adapter.SelectItems(AssetWithFutureDeliveryFilter, deselectOthers: true);
        }
        // The reclassify entry in the context menu exists only when the device config allows
        // reclassification during a sort trip.
        if (deviceConfig.AllowReclassificationDuringSortTrip)
        {
            Adapter.ContextMenuComponent.OtherText = LocalizableStrings.ReclassifyButtonLabel;
            Adapter.ContextMenuComponent.OtherClicked = ReclassifyAsset;
        }
        Adapter.EnteredItemFormatter = new EnteredItemFormatter
        {
            AdditionalDataColor = System.Drawing.Color.DarkGreen
        };
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;
        Adapter.ItemSelected = ItemSelected;
        Adapter.ContextMenuComponent.CancelClicked = CancelEdit;
        Adapter.ContextMenuComponent.DeleteClicked = DeleteSelected;
        Adapter.Done = Done;
        Adapter.Scan = Scan;
        // Nothing is selected at start, so the context menu is hidden and, by default, the scan
        // toolbar is the active control.
        Adapter.ContextMenuComponent.Hide();
        await UpdateItems();
        initialized = true;
    }

    protected void Done()
    {
        Adapter.SuccessAndDismiss(true);
    }

    /// <summary>
    /// Opens the tag scan modal and waits for its result list. Only the first scanned tag is used
    /// to select an item; if the list is empty, nothing changes.
    /// </summary>
    private async Task Scan()
    {
        ScanItemsOptions options = new ScanItemsOptions
        {
            Title = LocalizableStrings.ViewTitleScanTag,
            ItemType = ScanItemType.Tag,
            Instructions = LocalizableStrings.ScanBarcodeToSelectAsset,
        };

        var scannedItems = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, options);

        if (scannedItems.Any())
        {
            SelectScannedItem(scannedItems.First().Tag.Value);
        }
    }

    /// <summary>
    /// Shows the context menu whenever at least one item is selected, and hides the scan toolbar
    /// while it is shown, so only one of the two is visible at a time.
    /// </summary>
    private void ItemSelected()
    {
        if (Adapter.SelectedItems.Any())
        {
            Adapter.ContextMenuComponent.Show();
            Adapter.ScanToolBarVisible = false;
        }
        else
        {
            Adapter.ContextMenuComponent.Hide();
            Adapter.ScanToolBarVisible = true;
        }
    }

    /// <summary>
    /// Linear search for the first item whose DisplayName equals the value under string ==, which
    /// is ordinal and case-sensitive. For example, with items "A1", "B2", "B2", scanning "B2"
    /// selects index 1. A match selects that entry, refreshes the menu and toolbar, and gives
    /// positive feedback. No match shows a toast and gives negative feedback.
    /// </summary>
    private void SelectScannedItem(string value)
    {
        int? index = null;
        for (int i = 0; i < allEnteredItems.Count; i++)
        {
            if (allEnteredItems[i].DisplayName == value)
            {
                index = i;
                break;
            }
        }
        if (index.HasValue)
        {
            Adapter.SelectEntry(index.Value);
            ItemSelectionChanged();
            NotifyUser(true);
        }
        else
        {
            Adapter.ShowToast(LocalizableStrings.ScannedAssetNotFound);
            NotifyUser(false);
        }
    }

    /// <summary>
    /// Same menu and toolbar toggle as ItemSelected, called after a selection made in code by a
    /// scan.
    /// </summary>
    private void ItemSelectionChanged()
    {
        if (Adapter.SelectedItems.Any())
        {
            Adapter.ContextMenuComponent.Show();
            Adapter.ScanToolBarVisible = false;
        }
        else
        {
            Adapter.ContextMenuComponent.Hide();
            Adapter.ScanToolBarVisible = true;
        }
    }

    /// <summary>
    /// The selection is copied to a list before the confirmation dialog, so the items deleted and
    /// the count shown afterwards come from this snapshot.
    /// </summary>
    private async Task DeleteSelected()
    {
        var selectedItems = Adapter.SelectedItems.ToList();
        if (!selectedItems.Any())
        {
            Adapter.ShowToast(LocalizableStrings.SelectItemToDeleteErrorMessage);
            return;
        }

        var continueDeletion = await Adapter.ConfirmAsync(LocalizableStrings.ConfirmItemDeleteTitle, LocalizableStrings.ConfirmItemDeleteMessage,
            LocalizableStrings.Remove, LocalizableStrings.DontRemove);

        if (continueDeletion)
        {
            await DeleteSelectedItems(selectedItems);
            await UpdateItems();
            // The count in the toast is the normalized display quantity total of the snapshot.
            Adapter.ShowToast(LocalizableStrings.RemovedXItemsNotification.FormatUsing(selectedItems.GetDisplayQuantityTotal().Normalize()));
            Adapter.ContextMenuComponent.Hide();
            eventTracker.TrackEvent("Remove Entered Items");
        }
    }

    /// <summary>
    /// Tries to select a matching item before passing the scan on to the base handling.
    /// </summary>
    protected override Task HardwareScanReceived(string value, TagType tagType)
    {
        SelectScannedItem(value);
        return base.HardwareScanReceived(value, tagType);
    }

    /// <summary>
    /// Reloads only when initialization has finished and no load has succeeded yet. Once data is
    /// loaded, later reconnects do nothing here.
    /// </summary>
    protected override async Task OnNetworkConnected()
    {
        await base.OnNetworkConnected();
        if (!initialized)
        {
            return;
        }

        if (!hasLoadedData)
        {
            await UpdateItems();
        }
    }

    /// <summary>
    /// Clears the selection and restores the toolbar state for no selection.
    /// </summary>
    private void CancelEdit()
    {
        Adapter.DeselectAllItems();
        Adapter.ContextMenuComponent.Hide();
        Adapter.ScanToolBarVisible = true;
    }

    /// <summary>
    /// Reclassification runs through ordered checks: exactly one item is selected, it is an
    /// EnteredTripAsset, its tag resolves, it is not a container, and its product code fits the
    /// trip's line items unless loading more than ordered is enabled. Each failed check shows its
    /// own error and stops.
    /// </summary>
    private async Task ReclassifyAsset()
    {
        if (Adapter.SelectedItems.HasSingleItem())
        {

            if (Adapter.SelectedItems.SingleOrDefault() is EnteredTripAsset tripAsset)
            {
                // Resolves the asset by tag through the field entry service, which requires the
                // asset to be found.
                var assetEntryResult = await assetEntryService.ResolveAsset(AppData.CurrentAction,
                   new Tag { Value = tripAsset.Tag });
                if (assetEntryResult.HasError)
                {
                    await Adapter.ShowErrorMessageAsync(assetEntryResult.ErrorMessage);
                    return;
                }
                AssetEntry assetEntry = assetEntryResult.Asset;
                if (assetEntry is ContainerEntry)
                {
                    await Adapter.ShowErrorMessageAsync(LocalizableStrings.SortTripCannotReclassifyExistingContainer, string.Empty);
                }
                else if (!deviceConfig.EnableLoadingMoreThanOrderedOnSortTrip
                    && options.LineItems.DoesNotIncludeAssetLineWith(assetEntry.ProductCode.Id))
                {
                    await Adapter.ShowErrorMessageAsync(LocalizableStrings.CantReclassifyDuringSortTripNoMatchingProductCode.FormatUsing(assetEntry.ProductCode.ItemDisplayName), string.Empty);
                }
                else
                {
                    // The reclassification data is collected before the offline check, so going
                    // offline is reported only after this step. A false result ends the flow
                    // without a message from this method.
                    bool reclassifyData = await reclassifyService.CollectInitialDataForReclassification(Adapter, assetEntry);
                    if (networkStatusProvider.IsOffline)
                    {
                        await Adapter.ShowErrorMessageAsync(LocalizableStrings.CannotReclassifyOffline);
                    }
                    else
                    {
                        if (reclassifyData)
                        {
                            var reclassifyAssetProcessor = IoC.Resolve<ReclassifyAssetProcessor>();
                            // In the connected product-code-generating mode, an asset that has no
                            // custom info properties (null or empty) is looked up again by tag and
                            // serial number, online and barcode-only. This local service replaces
                            // the field within this block, and only the custom info properties
                            // from the new result are copied onto the entry.
                            if (deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedGenerateProductCodes
                                && !(assetEntry.CustomAssetInfoProperties?.Any() ?? false))
                            {
                                var assetEntryService = new AssetEntryService(Adapter, ReclassifyScanOptions);
                                var newAssetEntryResult = await assetEntryService.ResolveAsset((SortTripAction)AppData.CurrentAction,
                                   assetEntryResult.Asset.Tag, assetEntryResult.Asset.SerialNumber);
                                if (newAssetEntryResult.HasError)
                                {
                                    await Adapter.ShowErrorMessageAsync(newAssetEntryResult.ErrorMessage);
                                    return;
                                }

                                assetEntry.CustomAssetInfoProperties =
                                    newAssetEntryResult.Asset.CustomAssetInfoProperties;
                            }

                            var success = await reclassifyAssetProcessor.ProcessAsync(new AssetEntryProcessorParameters
                            {
                                Adapter = Adapter,
                                ItemEntryResult = new ItemEntryResult(assetEntry)
                            });
                            if (success)
                            {
                                // assetEntryResult.Asset is the same object as assetEntry, so this
                                // checks the product code as it stands after processing. A
                                // mismatch only shows a toast, and no record is created.
                                if (!deviceConfig.EnableLoadingMoreThanOrderedOnSortTrip
                                  && options.LineItems.DoesNotIncludeAssetLineWith(assetEntryResult.Asset.ProductCode.Id))
                                {
                                    Adapter.ShowToast(LocalizableStrings.NoMatchingProductCodeForAsset.FormatUsing(assetEntryResult.Asset.ProductCode.ItemDisplayName));
                                }
                                else
                                {
                                    var sortTripAction = AppData.CurrentAction.CastAs<SortTripAction>();
                                    // One UTC timestamp is passed as both dates of the reclassify
                                    // record.
                                    var reclassifyDate = DateTime.UtcNow;
                                    await Adapter.ShowProgressIndicatorFor(async () =>
                                    {
                                        try
                                        {
                                            // The record uses the entry's product code and the
                                            // action's geolocations. The list is reloaded only if
                                            // creating the record does not throw.
                                            await assetsService.CreateReclassifyAssetsRecord(reclassifyDate, reclassifyDate, [assetEntry],
                                                assetEntry.ProductCode.Id, [], sortTripAction.Geolocations);
                                            await UpdateItems();
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failure while offline is reported as an offline
                                            // reclassification. Other failures show a generic
                                            // bad-request message and are tracked with the asset
                                            // and product code ids.
                                            if (networkStatusProvider.IsOffline)
                                            {
                                                await Adapter.ShowErrorMessageAsync(LocalizableStrings.CannotReclassifyOffline);
                                            }
                                            else
                                            {
                                                await Adapter.ShowErrorMessageAsync(LocalizableStrings.BadRequestMessage);
                                                eventTracker.TrackException(ex,
                                                    new Dictionary<string, string>
                                                    {
                                                        { "AssetId", assetEntry?.AssetId?.ToString() },
                                                        { "NewProductCodeId", assetEntry?.ProductCode?.Id.ToString() }
                                                    });
                                            }
                                        }
                                    }
                                    , message: LocalizableStrings.ReclassifyingAssetPleaseWait);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.CanOnlyReclassifyUniqueAssetsMessage, string.Empty);
            }
        }
        else
        {
            await Adapter.ShowErrorMessageAsync(LocalizableStrings.MustReclassifyOneAssetAtATime, string.Empty);
        }
    }

    /// <summary>
    /// The load runs inside a progress indicator. It reads the session's default location, which
    /// must have a value, because Nullable.Value throws when it is empty. Trip details are
    /// requested grouped by product code. An invalid response shows a toast and leaves the current
    /// list and hasLoadedData unchanged.
    /// </summary>
    protected async Task UpdateItems()
    {
        await Adapter.ShowProgressIndicatorFor(async () =>
        {
            var locationId = preferencesManager.AuthenticationSession.DefaultLocationTId.Value;
            var tripDetailsResponse = await locationsService.GetTripDetails(locationId, options.TripNumber, SortTripGroupingMode.ByProductCode);
            if (tripDetailsResponse.IsInvalid)
            {
                Adapter.ShowToast(LocalizableStrings.UnableToLoadTripDetails);
                return;
            }

            hasLoadedData = true;

            // The orderer maps the response to entered items, and the adapter's list is set to the
            // same list instance.
            allEnteredItems = sortTripReviewItemsOrderer
                .MapEnteredItemsFrom(tripDetailsResponse.Data, options.PreselectAssetWithFutureDelivery);
            Adapter.EnteredItems = allEnteredItems;
        });
    }

    /// <summary>
    /// Matches only trip assets that have a future delivery and are not marked
    /// selection-disallowed. Null and every other item type return false.
    /// </summary>
    private bool AssetWithFutureDeliveryFilter(IEnteredItem enteredItem)
    {
        if (enteredItem == null)
        {
            return false;
        }
        return enteredItem is EnteredTripAsset tripAsset && tripAsset.HasFutureDelivery && !(tripAsset.IsSelectionDisallowed);
    }

    /// <summary>
    /// Refuses to run on an empty selection or while offline. Otherwise it removes items by type in
    /// a fixed order: not-scanned assets, then hard goods, then assets, then containers. Items of
    /// any other type are skipped. A failed call shows a toast naming that item and the loop
    /// continues, so a partial failure still removes the rest.
    /// </summary>
    protected async Task DeleteSelectedItems(List<IEnteredItem> selectedItems)
    {
        if (selectedItems.None())
        {
            Adapter.ShowToast(LocalizableStrings.SelectItemToDeleteErrorMessage);
            return;
        }

        if (IsOffline())
        {
            Adapter.ShowToast(LocalizableStrings.NetworkOffline);
            return;
        }

        await Adapter.ShowProgressIndicatorFor(async () =>
        {
            foreach (var nsAsset in selectedItems.OfType<EnteredTripNotScannedAsset>())
            {
                // Not-scanned assets are removed by picking a quantity of 0 for their product
                // code, with each lot number, if any, also set to 0.
                var response = await locationsService.PickNotScannedForTrip(options.TripNumber, nsAsset.ProductCodeId, 0,
                    nsAsset.LotNumbers?.Select(ns => new LotNumberWithQuantity { LotNumber = ns.LotNumber, Quantity = 0 }).ToList());
                if (response.IsInvalid)
                {
                    Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToRemoveX0NsAssets.FormatUsing(nsAsset.DisplayName)));
                }
            }

            foreach (var hardGood in selectedItems.OfType<EnteredTripHardGood>())
            {
                // Hard goods are handled the same way, with each quantity set to decimal zero.
                var response = await locationsService.PickHardGoodForTrip(options.TripNumber, hardGood.HardGoodProductCodeId, decimal.Zero,
                    hardGood.LotNumbers?.Select(hg => new LotNumberWithDecimalQuantity { LotNumber = hg.LotNumber, Quantity = decimal.Zero }).ToList());
                if (response.IsInvalid)
                {
                    Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToRemoveX0HardGoods.FormatUsing(hardGood.DisplayName)));
                }
            }

            foreach (var asset in selectedItems.OfType<EnteredTripAsset>())
            {
                var response = await locationsService.DeleteAssetFromTrip(options.TripNumber, asset.Tag);
                if (response.IsInvalid)
                {
                    Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToRemoveAssetX0.FormatUsing(asset.DisplayName)));
                }
            }

            foreach (var container in selectedItems.OfType<EnteredContainerEntry>())
            {
                // Containers are deleted by their tag's value, while trip assets use their Tag
                // string directly.
                var response = await locationsService.DeleteAssetFromTrip(options.TripNumber, container.Tag.Value);
                if (response.IsInvalid)
                {
                    Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToRemoveContainerX0.FormatUsing(container.DisplayName)));
                }
            }
        });
    }
}
