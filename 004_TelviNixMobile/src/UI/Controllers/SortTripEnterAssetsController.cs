/*
 * Drives the sort-trip asset entry screen. During initialization it re-resolves any transferred
 * assets, adds assets the server has reserved for the trip, and then loads the trip's line items
 * into the grid. After that, scans, key-ins, quantity edits, hard goods swipes and grouping
 * toggles each write to the trip through LocationsService, and most of them end by calling
 * LoadTripItems, which replaces lineItems and refreshes totals and labels. The shared state is
 * lineItems (null until a load succeeds online), the two grouping modes read from and saved to
 * preferences, and the initialized flag. Continuing is allowed only while lineItems is loaded and
 * the device is online. BeforeNextAsync decides whether a review of non-matching lines or a Load
 * Truck transfer follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.RestApi.Interface.Common;
using Specifications = TelviNix.Mobile.Core.Specifications;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// Adapter callbacks assigned in InitializeAsync feed user actions into this controller;
    /// hardware scans arrive through the HardwareScanReceived override.
    /// </summary>
    public class SortTripEnterAssetsController : BaseActionController<ISortTripEnterAssetsAdapter, SortTripAction, SortTripEnterAssetsController>
    {
        private readonly INavigationProvider navigationProvider;
        private readonly LocationsService locationsService;
        /// <summary>
        /// Resolves and picks assets on the trip with the PickAssetForSortTrip lookup; used for
        /// transferred and reserved assets.
        /// </summary>
        private readonly AssetEntryService assetEntryService;
        /// <summary>
        /// Same service with the ValidateAssetForSortTrip lookup; used only to resolve hardware
        /// scans before the alert, reservation and classification checks.
        /// </summary>
        private readonly AssetEntryService assetEntryServiceValidateOnly;
        private readonly DeviceConfig deviceConfig;
        private readonly IPreferencesManager preferencesManager;
        private readonly Specifications.IsNotFullyTrackedProductCodeSpecification isNotFullyTrackedProductCodeSpecification;
        private readonly Specifications.IsProductCodeUnmappedAndAllowedSpecification isProductCodeUnmappedAndAllowedSpecification;
        private readonly Specifications.IsProductCodeMappedSpecification isProductCodeMappedAndAllowedSpecification;
        private readonly Specifications.IsNotBulkTankSpecification isNotBulkTankSpecification;
        private readonly AssetAlertDisplayService assetAlertDisplayService;
        private readonly IEventTracker eventTracker;
        private readonly AssetEntryValidator assetEntryValidator;
        private readonly AssetsService assetsService;
        private readonly ReclassifyService reclassifyService;
        private readonly INetworkStatusProvider networkStatusProvider;
        private readonly AppData appData;

        /// <summary>
        /// Null until LoadTripItems succeeds; while null, Validate blocks continuing and
        /// HandleAssetEntry refuses new assets.
        /// </summary>
        private List<LoadLineItem> lineItems;

        /// <summary>
        /// Both modes are read from preferences in InitializeAsync, flipped by the menu handlers,
        /// saved back, and passed to every trip item query.
        /// </summary>
        private SortTripGroupingMode groupingMode;
        private SortTripSplitHardGoodsMode splitHardGoodsMode;

        // We need this flag to track if InitializeAsync was triggered to avoid triggering OnNetworkConnected before we had triggered all required intialization.
        // No trip items will only occur when the action was triggered offline and has no data for items to sort. 
        private bool initialized = false;

        /// <summary>
        /// Most collaborators come from the IoC container. The two AssetEntryService instances read
        /// the option properties once, here, so each keeps the options object it was given.
        /// </summary>
        public SortTripEnterAssetsController(ISortTripEnterAssetsAdapter adapter)
            : base(adapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            locationsService = IoC.Resolve<LocationsService>();
            assetEntryService = new AssetEntryService(Adapter, PickScanOptions);
            assetEntryServiceValidateOnly = new AssetEntryService(Adapter, ValidateScanOptions);
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            isNotFullyTrackedProductCodeSpecification = IoC.Resolve<Specifications.IsNotFullyTrackedProductCodeSpecification>();
            isProductCodeUnmappedAndAllowedSpecification = IoC.Resolve<Specifications.IsProductCodeUnmappedAndAllowedSpecification>();
            isProductCodeMappedAndAllowedSpecification = IoC.Resolve<Specifications.IsProductCodeMappedSpecification>();
            isNotBulkTankSpecification = IoC.Resolve<Specifications.IsNotBulkTankSpecification>();
            eventTracker = IoC.Resolve<IEventTracker>();
            assetEntryValidator = IoC.Resolve<AssetEntryValidator>();
            assetAlertDisplayService = IoC.Resolve<AssetAlertDisplayService>();
            assetsService = IoC.Resolve<AssetsService>();
            reclassifyService = IoC.Resolve<ReclassifyService>();
            networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
            appData = IoC.Resolve<AppData>();
        }

        /// <summary>
        /// Sets scan acceptance, then runs the base initialization, then wires the adapter
        /// callbacks and grid behaviour. The trip data is loaded only after all of that is in
        /// place.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            Adapter.AcceptRfidScans = RfidScanAcceptance.MultipleScan;

            await base.InitializeAsync();

            Adapter.Scan = Scan;
            Adapter.KeyIn = KeyIn;

            Adapter.Pause = Pause;
            Adapter.AddLineItem = OnAddLineItem;

            Adapter.SwitchGrouping = SwitchGrouping;
            // The preferences are applied before UpdateGroupingMenu so the menu title matches the
            // restored mode.
            groupingMode = preferencesManager.SortTripGroupingMode;
            splitHardGoodsMode = preferencesManager.SortTripSplitHardGoodsMode;
            UpdateGroupingMenu();

            Adapter.LoadItemsGridComponent.LineItemSelected = OnLineItemSelected;
            Adapter.LoadItemsGridComponent.SetHardGoodsCompleted = OnSetHardGoodsCompleted;
            Adapter.LoadItemsGridComponent.EditEnabled = true;
            Adapter.LoadItemsGridComponent.SwipeEnabled = true;
            Adapter.LoadItemsGridComponent.SwipeItemText = LocalizableStrings.PickHardGoods;
            // Checked for each grid line. A swipe is offered only on a hard goods line with
            // nothing picked and no lot number needed, when externally picked hard goods may be
            // updated, and while online.
            Adapter.LoadItemsGridComponent.CanSwipeToComplete = lineItem => IsHardGoodLineItemWithNoItems(lineItem) && IsHardGoodUpdateAllowed && IsOnline();

            Adapter.LastAddedAssetIdentifier = null;

            Adapter.ReviewLineItems = () => ReviewLineItems(false);

            // Transferred assets are resolved first, then reserved assets, and only then are line
            // items fetched, so the grid is built after both add steps have run. Each step returns
            // early when offline.
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                await AddTransferItems();
                await AddReservedItems();

                await LoadTripItems();
            }, message: LocalizableStrings.RetrievingTripDataProgressMessage);
            
            // The split/combine menu is wired only for actions that carry hard goods.
            if (Action.IsHardGoodsPresent)
            {
                Adapter.SwitchHardGoodsSplitMode = SwitchSplitHardGoodsMode;
                UpdateSplitHardGoodsMenu();
            }

            if (deviceConfig.EnableMarkAllHardGoodsAsPicked)
            {
                Adapter.PickAllHardGoods = PickAllHardGoodsAsync;
                // Evaluated here after the first load, and again on every LoadTripItems.
                Adapter.EnablePickAllHardGoods = ShouldEnablePickAllHardGoodsMenuItem();
            }

            // Set last, so that OnNetworkConnected does nothing while this method is still
            // running.
            initialized = true;
        }
        
        /// <summary>
        /// Re-evaluates CanContinue, because the network state may have changed while the screen
        /// was away.
        /// </summary>
        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();

            Validate();
        }

        /// <summary>
        /// True only for a non-null hard goods line whose actual quantity is exactly zero and whose
        /// product code needs no lot number during pick. Swipe completion sends no lot numbers, so
        /// lines that need them are left out.
        /// </summary>
        private bool IsHardGoodLineItemWithNoItems(LoadLineItem lineItem)
        {
            return lineItem != null && lineItem.IsHardGoodsLineItem 
                && lineItem.ActualQuantity == decimal.Zero && !lineItem.HardGoodProductCode.IsLotNumberRequiredDuringPick;
        }

        /// <summary>
        /// When the first load was skipped because the device was offline, lineItems is still null,
        /// and reconnecting repeats the whole load sequence. Otherwise it only re-validates.
        /// </summary>
        protected override async Task OnNetworkConnected()
        {
            await base.OnNetworkConnected();

            // A reconnect that arrives during InitializeAsync is ignored, because that method is
            // already doing the load.
            if (!initialized)
            {
                return;
            }

            if (lineItems == null)
            {
                await Adapter.ShowProgressIndicatorFor(async () =>
                {
                    await AddTransferItems();
                    await AddReservedItems();

                    await LoadTripItems();
                }, message: LocalizableStrings.RetrievingTripDataProgressMessage);
            }

            Validate();
        }

        /// <summary>
        /// Validate requires a connection, so disconnecting turns CanContinue off even when
        /// lineItems is loaded.
        /// </summary>
        protected override async Task OnNetworkDisconnected()
        {
            await base.OnNetworkDisconnected();

            Validate();
        }

        protected override async Task BeforeNextAsync()
        {
            await base.BeforeNextAsync();

            // Update the action setting for HasNonMatchingLines at this time so that the complete workflow can have a single
            // controller which will be able to determine whether or not it should show a ReviewItems screen.
            var nonMatchingLines = await Action.GetNonMatchingLines(Adapter, groupingMode, splitHardGoodsMode);

            Action.HasNonMatchingLines = nonMatchingLines.HasItems();

            // With every line matching and ForceLoadTruckAfterSortTripLoad enabled, the action
            // asks for an immediate sync and queues a Load Truck transfer for the same trip.
            if (!Action.HasNonMatchingLines && deviceConfig.ForceLoadTruckAfterSortTripLoad)
            {
                Action.PreferImmediateSync = true;
                SetDataForActionTransfer();
            }
        }

        /// <summary>
        /// Stores a TransferActionRequest under the "transferActionRequest" key in AppData. It
        /// names the LoadTruck action and the current trip, and it is recorded as a tracked event.
        /// </summary>
        private void SetDataForActionTransfer()
        {
            eventTracker.TrackEvent("Save and Open Load Truck");

            appData.Set("transferActionRequest", new TransferActionRequest
            {
                ActionId = (int)ActionType.LoadTruck,
                Trip = Action.Trip
            });
        }

        /// <summary>
        /// Runs only when EnableReserveForOrder is set. Offline, it only re-validates. Online, it
        /// fetches the assets reserved for the trip and picks those not yet on it, reporting all
        /// failures together in one message.
        /// </summary>
        private async Task AddReservedItems()
        {
            if (!deviceConfig.EnableReserveForOrder)
            {
                return;
            }

            if (IsOffline())
            {
                Validate();
                return;
            }

            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                var reservedAssetResponse = await assetsService.GetReservedAssetsForTrip(Action.TripNumber);
                
                if (reservedAssetResponse.IsInvalid)
                {
                    // A failed lookup shows the server's error, or a generic one, and adds
                    // nothing.
                    await Adapter.ShowErrorMessageAsync(reservedAssetResponse.ServerErrorOr(LocalizableStrings.UnableToAddReservedAssetsGenericError), LocalizableStrings.UnableToAddReservedAssetsTitle);
                    return;
                }
                
                if (reservedAssetResponse.Data.HasItems())
                {
                    // A reserved asset counts as already on the trip only when one asset matches
                    // both its serial number and its tag. For example, an asset with the same
                    // serial number but another tag is still added.
                    var reservedAssetsNotInTrip = reservedAssetResponse.Data.Where(p => !Action.Assets.Any(a => a.SerialNumber == p.CrossRef && a.TagValueOrDefault() == p.TrackNum)).ToList();
                    if(reservedAssetsNotInTrip.Any())
                    {
                        var assetsNotAdded = new List<string>();

                        await Adapter.ShowProgressIndicatorFor(async () =>
                        {
                            foreach (var asset in reservedAssetsNotInTrip)
                            {
                                // Resolved as a manual entry of the reserved tag, with the serial
                                // number attached, through the pick-mode service.
                                var assetEntryResult = await assetEntryService.ResolveAsset(Action, new Tag
                                {
                                    EntryMethod = EntryMethod.Manual,
                                    Value = asset.TrackNum
                                }, serialNumber: asset.CrossRef);

                                // Results with no asset are passed over and add nothing to the
                                // error list. A resolution error is collected, and only a clean
                                // resolution goes on to PickAssetForTrip.
                                if (assetEntryResult.Asset != null)
                                {
                                    if (assetEntryResult.HasError)
                                    {
                                        assetsNotAdded.Add(assetEntryResult.Asset.BuildErrorMessage(assetEntryResult.ErrorMessage));
                                    }
                                    else
                                    {
                                        var tripResult = await locationsService.PickAssetForTrip(Action, assetEntryResult.Asset.TagValueOrDefault());
                                        if (tripResult.IsInvalid)
                                        {
                                            assetsNotAdded.Add(assetEntryResult.Asset.BuildErrorMessage(tripResult.ErrorMsg));
                                        }
                                    }
                                }
                            }
                        }, message: LocalizableStrings.AddingReservedAssetsToTrip);

                        if (assetsNotAdded.Any())
                        {
                            var errorMessages = string.Join("\n", assetsNotAdded);
                            await Adapter.ShowErrorMessageAsync(LocalizableStrings.UnableToAddReservedAssets + "\n\n" + errorMessages, LocalizableStrings.UnableToAddReservedAssetsTitle);
                        }

                        // Called once after the loop, and only when there were reserved assets to
                        // add.
                        SaveCrashRecovery(null);
                    }
                }
            }, message: LocalizableStrings.CheckingForReservedAssets);
        }
        
        /// <summary>
        /// When the action already holds assets, it copies them, clears the action, and resolves
        /// each one again through the pick-mode service. Assets that fail are listed in one error
        /// message.
        /// </summary>
        private async Task AddTransferItems()
        {
            if (Action.Assets is not null && Action.AllAssets.Any())
            {
                // Returning here, before ClearAssets, leaves the action's assets untouched while
                // offline.
                if (IsOffline())
                {
                    Validate();
                    return;
                }
                
                // ToList takes a separate copy, so the loop below still has every asset after
                // ClearAssets empties the action.
                var assets = Action.Assets.ToList();

                Action.ClearAssets();

                var assetsNotAdded = new List<string>();

                await Adapter.ShowProgressIndicatorFor(async () =>
                {
                    foreach (var asset in assets)
                    {
                        var assetEntryResult = await assetEntryService.ResolveAsset(Action, asset.Tag, serialNumber: asset.SerialNumber);
                        if (assetEntryResult.HasError)
                        {
                            assetsNotAdded.Add(asset.BuildErrorMessage(assetEntryResult.ErrorMessage));
                        }
                    }
                }, message: LocalizableStrings.AddingTransferredAssetsToTrip);

                if (assetsNotAdded.Any())
                {
                    var errorMessages = string.Join("\n", assetsNotAdded);
                    await Adapter.ShowErrorMessageAsync(LocalizableStrings.UnableToAddTransferredAssets + "\n\n" + errorMessages, LocalizableStrings.UnableToAddTransferredAssetsTitle);
                }

                // Called whenever there were assets to re-add, even if some failed.
                SaveCrashRecovery(null);
            }
        }
        
        /// <summary>
        /// Fetches line items for the current grouping and split modes and pushes them, the totals
        /// and the Next/Save label into the adapter. When offline or when the fetch returns null,
        /// lineItems keeps its previous value and only Validate runs.
        /// </summary>
        private async Task LoadTripItems()
        {
            if (DeviceIsOffline())
            {
                Validate();
                return;
            }
            
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                lineItems = await Action.GetTripItems(Adapter,
                    groupingMode, splitHardGoodsMode);

                // A null result leaves lineItems null, so Validate turns CanContinue off.
                if (lineItems is null)
                {
                    Validate();
                }
                else
                {
                    var nonMatchingLines = await Action.GetNonMatchingLines(Adapter,
                        groupingMode, splitHardGoodsMode, lineItems);

                    var hasNonMatchingLines = nonMatchingLines.HasItems();
                    Action.HasNonMatchingLines = hasNonMatchingLines;
                    // The label reads Next when some lines do not match, because a review follows.
                    // Otherwise it reads Save.
                    Adapter.NextLabel = hasNonMatchingLines ? LocalizableStrings.MenuNext : LocalizableStrings.MenuSave;

                    // Section headers are shown only in ByOrder grouping.
                    Adapter.LoadItemsGridComponent.GroupInSections = groupingMode == SortTripGroupingMode.ByOrder;
                    Adapter.LoadItemsGridComponent.LineItems = lineItems;

                    // For example, actual quantities of 2, 0 and 3.5 give an ActualTotal of 5.5.
                    // OrderedTotal is summed the same way from OrderedQuantity.
                    var currentTotal = lineItems.Sum(i => i.ActualQuantity);

                    Adapter.LoadItemsGridComponent.ActualTotal = currentTotal;
                    Adapter.LoadItemsGridComponent.OrderedTotal = lineItems.Sum(i => i.OrderedQuantity);

                    Adapter.EnablePickAllHardGoods = ShouldEnablePickAllHardGoodsMenuItem();

                    Action.SetActionData(ActionDataType.LastKnownItemCount, (decimal?)currentTotal);

                    // The future-delivery prompt appears at most once per action, because the flag
                    // is set before any review begins.
                    if (deviceConfig.CheckForFutureDeliveriesForSortTrip && Action.HasAssetWithFutureDelivery && !Action.WasFutureAssetDeliveryWarningDisplayed)
                    {
                        var showFutureDeliveryReview = await Adapter.ConfirmAsync(LocalizableStrings.Warning, LocalizableStrings.AssetsAlreadyExistOnFutureDeliveryWarningReviewNow, LocalizableStrings.Yes, LocalizableStrings.No);
                        Action.WasFutureAssetDeliveryWarningDisplayed = true;

                        if (showFutureDeliveryReview)
                        {
                            // ReviewLineItems ends with its own LoadTripItems, which validates.
                            // Returning here skips a second Validate.
                            await ReviewLineItems(true);
                            return;
                        }
                    }

                    Validate();
                }
            }, message: LocalizableStrings.RetrievingTripDataProgressMessage);
        }

        /// <summary>
        /// CanContinue is true only when line items have been loaded and the device is online.
        /// </summary>
        private void Validate()
        {
            var canContinue = lineItems != null 
                && IsOnline();

            Adapter.CanContinue = canContinue;
        }

        /// <summary>
        /// Opens the product and quantity picker with the current lines. Hard goods are searchable
        /// only when hard goods are enabled, and fully tracked or externally picked items are
        /// excluded. The result is processed with no existing line, so no other line quantities are
        /// added to its total.
        /// </summary>
        private async Task OnAddLineItem()
        {
            if (DeviceIsOffline())
            {
                return;
            }

            var result = await navigationProvider.StartSecondaryWorkflow<ProductEntryResult>(Adapter,
                SecondaryWorkflowType.SelectProductAndQuantityForLoad,
                new SelectProductForLoadOptions
                {
                    ExistingLineItems = lineItems,
                    SearchOptions = deviceConfig.IsHardGoodsEnabled ? SearchOptions.AllProductCodesAndHardGoods(AppData.CurrentAction?.ActionId)
                                                                    : SearchOptions.AllProductCodes(AppData.CurrentAction?.ActionId),
                    DisallowFullyTrackedProducts = true,
                    DisallowExternallyPickedItems = true
                });

            await ProcessResult(result);
        }

        /// <summary>
        /// Flips between the two grouping modes, updates the menu title, saves the new mode, then
        /// reloads the line items in that grouping.
        /// </summary>
        private async Task SwitchGrouping()
        {
            groupingMode =
                groupingMode == SortTripGroupingMode.ByProductCode ?
                SortTripGroupingMode.ByOrder :
                SortTripGroupingMode.ByProductCode;

            UpdateGroupingMenu();

            await preferencesManager.SetSortTripGroupingModeAsync(groupingMode);

            await LoadTripItems();
        }

        /// <summary>
        /// Same toggle for splitting or combining hard goods lines. It is reachable only when
        /// InitializeAsync wired it for an action with hard goods.
        /// </summary>
        private async Task SwitchSplitHardGoodsMode()
        {
            splitHardGoodsMode =
                splitHardGoodsMode == SortTripSplitHardGoodsMode.HardGoodsSplit ?
                SortTripSplitHardGoodsMode.CombineHardGoods :
                SortTripSplitHardGoodsMode.HardGoodsSplit;

            UpdateSplitHardGoodsMenu();

            await preferencesManager.SetSortTripSplitHardGoodsModeAsync(splitHardGoodsMode);

            await LoadTripItems();
        }

        /// <summary>
        /// The title names the mode a tap would switch to: ByProductCode grouping shows "sort by
        /// order", and any other mode shows "sort by product code".
        /// </summary>
        private void UpdateGroupingMenu()
        {
            Adapter.SwitchGroupingMenuTitle =
                groupingMode == SortTripGroupingMode.ByProductCode ?
                LocalizableStrings.MenuSortByOrder :
                LocalizableStrings.MenuSortByProductCode;
        }

        private void UpdateSplitHardGoodsMenu()
        {
            Adapter.SwitchHardGoodsSplitModeMenuTitle =
                splitHardGoodsMode == SortTripSplitHardGoodsMode.HardGoodsSplit ?
                LocalizableStrings.MenuSortHardGoodsCombine :
                LocalizableStrings.MenuSortHardGoodsSplit;
        }

        /// <summary>
        /// Editing a line requires a connection. Asset lines must pass the asset update rules and
        /// hard goods lines the hard goods rule, and each failure shows its own toast. Then the
        /// quantity picker opens with this line preselected, and the result is applied together
        /// with the other matching lines.
        /// </summary>
        private async Task OnLineItemSelected(LoadLineItem item)
        {
            if (DeviceIsOffline())
            {
                return;
            }

            var options = new SelectProductForLoadOptions
            {
                SelectedLineItems = new[] { item }
            };

            if (item.IsAssetLineItem)
            {
                if (IsAssetQuantityUpdateNotAllowed(item))
                {
                    return;
                }
            }

            if (item.IsHardGoodsLineItem && IsHardGoodQuantityUpdateNotAllowed(item))
            {
                return;
            }

            var result = await navigationProvider.StartSecondaryWorkflow<ProductEntryResult>(Adapter, 
                SecondaryWorkflowType.SelectQuantityForLoad, options, item);

            await ProcessResult(result, item);
        }

        /// <summary>
        /// Applies a picker result inside one progress indicator and then reloads. A null result
        /// skips both updates but still reloads.
        /// </summary>
        private async Task ProcessResult(ProductEntryResult result, LoadLineItem existingLineItem = null)
        {
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                if (result?.NotScannedEntryResult?.Assets is not null)
                {
                    // Lot quantities are cast to int for non-serialized assets, which truncates
                    // toward zero. For example, 2.7 becomes 2.
                    var lotData = result.LotNumberQuantities?.Select(l => new LotNumberWithQuantity { LotNumber = l.LotNumber, Quantity = (int)l.Quantity }).ToList();
                    foreach (var asset in result.NotScannedEntryResult.Assets)
                    {
                        // When an existing line is edited, the other lines that match it are added
                        // into the total sent. For a new line there are no others.
                        var otherLineItems = existingLineItem == null ? Enumerable.Empty<LoadLineItem>() : lineItems.MatchingAssetLineItems(existingLineItem);
                        await UpdateTrip(asset, otherLineItems, lotData);
                    }
                }

                if (result?.HardGoodEntry is not null)
                {
                    var otherLineItems = existingLineItem == null ? Enumerable.Empty<LoadLineItem>() : lineItems.MatchingHardGoodLineItems(existingLineItem);
                    await UpdateTrip(result.HardGoodEntry, otherLineItems, result.LotNumberQuantities);
                }

                await LoadTripItems();
            }, message: LocalizableStrings.UpdatingTripItemsProgressMessage);
        }

        /// <summary>
        /// Checks run in order, and the first failure shows a toast and returns true. An asset line
        /// is blocked if it was picked externally and such assets may not be updated, if it fails
        /// the not-bulk-tank rule, if it is unmapped and unmapped codes are not allowed, or if it
        /// is mapped but fails the not-fully-tracked rule at the working location.
        /// </summary>
        private bool IsAssetQuantityUpdateNotAllowed(LoadLineItem item)
        {
            if (item.IsAssetLineItem)
            {
                if (item.IsSortTripDoneInExternalSystem && !deviceConfig.AllowUpdatingExternallyPickedAssets)
                {
                    Adapter.ShowToast(LocalizableStrings.ProductCodeSortTripDoneExternallyCannotBeUpdated);
                    return true;
                }

                var notBulkTankResult = isNotBulkTankSpecification.IsSatisfiedBy(item.ProductCode);
                if (notBulkTankResult.IsInvalid)
                {
                    Adapter.ShowToast(notBulkTankResult.ErrorMessage);
                    return true;
                }

                var isMapped = isProductCodeMappedAndAllowedSpecification.IsSatisfiedBy(item.ProductCode);
                if (isMapped.IsInvalid)
                {
                    var unmappedResult = isProductCodeUnmappedAndAllowedSpecification.IsSatisfiedBy(item.ProductCode);
                    if (unmappedResult.IsInvalid)
                    {
                        Adapter.ShowToast(unmappedResult.ErrorMessage);
                        return true;
                    }
                }

                var isNotFullyTrackedResult = isNotFullyTrackedProductCodeSpecification.IsSatisfiedBy(item.ProductCode, Action.WorkingLocationId);
                // The not-fully-tracked rule is enforced only for mapped product codes. An
                // unmapped code that passed the unmapped rule is allowed through.
                if (!isMapped.IsInvalid && isNotFullyTrackedResult.IsInvalid)
                {
                    Adapter.ShowToast(isNotFullyTrackedResult.ErrorMessage);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Blocks hard goods lines with a toast when hard goods are picked externally and updating
        /// them is not allowed.
        /// </summary>
        private bool IsHardGoodQuantityUpdateNotAllowed(LoadLineItem item)
        {
            if (item.IsHardGoodsLineItem && IsHardGoodUpdateNotAllowed)
            {
                Adapter.ShowToast(LocalizableStrings.HardGoodsSortTripDoneExternallyCannotBeUpdated);
                return true;
            }
            return false;
        }

        /// <summary>
        /// For example, with hard goods picked externally and
        /// AllowUpdatingExternallyPickedHardGoods off, this is true, so swipes, edits and pick-all
        /// are all disabled.
        /// </summary>
        private bool IsHardGoodUpdateNotAllowed => deviceConfig.IsHardGoodsPickedExternally && !deviceConfig.AllowUpdatingExternallyPickedHardGoods;

        private bool IsHardGoodUpdateAllowed => !IsHardGoodUpdateNotAllowed;

        /// <summary>
        /// Like IsOffline, but it also shows the offline toast. The load steps in initialization
        /// use plain IsOffline and call Validate instead.
        /// </summary>
        private bool DeviceIsOffline()
        {
            if (IsOffline())
            {
                Adapter.ShowToast(LocalizableStrings.NetworkOffline);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Marks a hard goods line as fully picked by sending its ordered quantity, plus the actual
        /// quantities of the other lines with the same hard good product code id. For example, if
        /// this line has 4 ordered and another line of the same code has 3 picked, the total sent
        /// is 7. No lot numbers are sent, and the items are reloaded afterwards.
        /// </summary>
        private async Task OnSetHardGoodsCompleted(LoadLineItem lineItem)
        {
            if (IsOffline())
            {
                Adapter.ShowToast(LocalizableStrings.NetworkOffline);
                return;
            }

            if (IsHardGoodQuantityUpdateNotAllowed(lineItem))
            {
                return;
            }

            eventTracker.TrackEvent("Swipe Trip Hard Goods Complete");

            var hardGood = new HardGoodEntry
            {
                HardGoodProductCode = lineItem.HardGoodProductCode,
                Quantity = lineItem.OrderedQuantity
            };

            await UpdateTrip(hardGood, 
                lineItems.Where(li => li.IsHardGoodsLineItem && !li.Equals(lineItem) && li.HardGoodProductCode.Id == lineItem.HardGoodProductCode.Id),
                null);

            await LoadTripItems();
        }

        /// <summary>
        /// Opens the review modal with the current lines, optionally preselecting the asset with a
        /// future delivery, and reloads the items after the modal closes because they may have
        /// changed there.
        /// </summary>
        private async Task ReviewLineItems(bool preselectAssetWithFutureDelivery)
        {
            if (DeviceIsOffline())
            {
                return;
            }

            await navigationProvider.ShowModalAsync(Adapter, MobileViews.SortTripReviewItems, new SortTripReviewItemsOptions()
            {
                TripNumber = Action.TripNumber,
                PreselectAssetWithFutureDelivery = preselectAssetWithFutureDelivery,
                LineItems = lineItems,
            });

            await LoadTripItems();
        }

        /// <summary>
        /// Sends the combined quantity for the product code, not only the newly entered amount. For
        /// example, entering 5 when the other matching lines hold 2 and 1 sends 8. A failure only
        /// shows a toast, and callers reload regardless.
        /// </summary>
        private async Task UpdateTrip(NotScannedAssetEntry nsAsset, IEnumerable<LoadLineItem> otherLineItems, List<LotNumberWithQuantity> lotNumbers)
        {
            var total = nsAsset.Quantity + otherLineItems.Sum(li => li.NonSerializedAssetQuantity);
            var result = await locationsService.PickNotScannedForTrip(Action.TripNumber, nsAsset.ProductCode.Id, total, lotNumbers);

            if (result.IsInvalid)
            {
                Adapter.ShowToast(result.ServerErrorOr(LocalizableStrings.UnableToAddNotScannedsToTrip));
            }
        }

        /// <summary>
        /// Hard goods counterpart. It adds the other lines' ActualQuantity and passes decimal lot
        /// quantities unchanged.
        /// </summary>
        private async Task UpdateTrip(HardGoodEntry hardGood, IEnumerable<LoadLineItem> otherLineItems, List<LotNumberWithDecimalQuantity> lotNumbers)
        {
            var total = hardGood.Quantity + otherLineItems.Sum(li => li.ActualQuantity);
            var result = await locationsService.PickHardGoodForTrip(Action.TripNumber, hardGood.HardGoodProductCodeId, total, lotNumbers);

            if (result.IsInvalid)
            {
                Adapter.ShowToast(result.ServerErrorOr(LocalizableStrings.UnableToAddHardGoodsToTrip));
            }
        }

        /// <summary>
        /// Returns true only when the asset is reserved for other trips and none of them is this
        /// trip, the user agrees to remove it, and DeleteAssetFromTrip for this trip number
        /// succeeds. HandleAssetEntry then skips picking that asset.
        /// </summary>
        private async Task<bool> ReservedAssetCheck(ItemEntryResult itemEntryResult)
        {
            if (itemEntryResult.Asset == null)
            {
                return false;
            }

            // For example, with reservations for trips T2 and T3 while on trip T1, the prompt
            // appears. If T1 is among them, or the reservation list has no items, there is no
            // prompt.
            if(itemEntryResult.Asset.ReservedForTripNumbers.HasItems() && itemEntryResult.Asset.ReservedForTripNumbers.All(r => r != Action.TripNumber))
            {
                var message = LocalizableStrings.AssetAlreadyReservedMessage.FormatUsing(itemEntryResult.Asset.DisplayName, string.Join(",", itemEntryResult.Asset.ReservedForTripNumbers));
                var removeFromReservedTrip = await Adapter.ConfirmAsync(LocalizableStrings.AssetAlreadyReservedTitle, message, LocalizableStrings.Yes, LocalizableStrings.No);
                if (removeFromReservedTrip)
                {
                    var assetDeleteResult = await locationsService.DeleteAssetFromTrip(Action.TripNumber, itemEntryResult.Asset.Tag.Value);
                    if(assetDeleteResult.IsInvalid)
                    {
                        Adapter.ShowToast(assetDeleteResult.ServerErrorOr("Unable to remove asset {0}.".FormatUsing(itemEntryResult.Asset.DisplayName)));
                    }

                    // A failed deletion returns false, so the asset goes on to classification and
                    // picking.
                    return !assetDeleteResult.IsInvalid;
                }
            }

            return false;
        }

        /// <summary>
        /// Each of these properties builds a new options object on every read. Pick mode backs
        /// assetEntryService, validate mode backs the validate-only service and the scan and manual
        /// modals, and the online-lookup mode backs the extra lookup during reclassification.
        /// </summary>
        private AssetsEntryOptions PickScanOptions => new AssetsEntryOptions
        {
            LookupType = LookupTypes.PickAssetForSortTrip,
            PreferredKeyInMode = KeyInMode.BarcodeOnly
        };

        private AssetsEntryOptions ValidateScanOptions => new AssetsEntryOptions
        {
            LookupType = LookupTypes.ValidateAssetForSortTrip,
            PreferredKeyInMode = KeyInMode.BarcodeOnly
        };

        private AssetsEntryOptions ReclassifyScanOptions => new AssetsEntryOptions
        {
            LookupType = LookupTypes.OnlineLookupRequired,
            PreferredKeyInMode = KeyInMode.BarcodeOnly
        };

        #region Add Pick

        /// <summary>
        /// Only this path carries a tag type, so ShouldSkipAssetAlerts can apply only to hardware
        /// scans. Camera and manual entry pass none.
        /// </summary>
        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            await HandleAssetEntry(AssetEntryMethod.HardwareScanner, value, tagType);
        }

        private async Task Scan()
        {
            await HandleAssetEntry(AssetEntryMethod.Camera);
        }

        private async Task KeyIn()
        {
            await HandleAssetEntry(AssetEntryMethod.Manual);
        }

        /// <summary>
        /// A hardware scan goes through the validator and the validate-only resolver, and yields at
        /// most one result. Rejection or a resolve error gives an empty list, and a resolve error
        /// also shows a toast and a failure notification. Camera and manual entry return whatever
        /// list the modal gives back, and the caller allows for null.
        /// </summary>
        private async Task<List<ItemEntryResult>> RetrieveAssetsToAdd(AssetEntryMethod entryMethod, string tag = null)
        {
            var assetsToAdd = new List<ItemEntryResult>();
            if (entryMethod == AssetEntryMethod.HardwareScanner)
            {
                var assetEntry = assetEntryValidator.ValidateHardwareScan(tag, Action.Assets, NotifyUser, Adapter.ShowToast);
                if (assetEntry == null)
                {
                    return assetsToAdd;
                }

                var assetEntryResult = await assetEntryServiceValidateOnly.ResolveAsset(Action, assetEntry.Tag, serialNumber: assetEntry.SerialNumber);
                if (assetEntryResult.HasError)
                {
                    Adapter.ShowToast(assetEntryResult.ErrorMessage);
                    NotifyUser(false);
                    return assetsToAdd;
                }

                assetsToAdd = new List<ItemEntryResult>
                {
                    assetEntryResult
                };
            }
            else
            {
                var viewToShow = entryMethod == AssetEntryMethod.Camera ? MobileViews.ScanAsset : MobileViews.EnterAssetsManually;

                assetsToAdd = await navigationProvider.ShowModalAsync<List<ItemEntryResult>>(
                    Adapter, viewToShow, ValidateScanOptions);
            }

            return assetsToAdd;
        }

        /// <summary>
        /// Requires a connection and loaded line items. For each entered asset, alerts are either
        /// marked as skipped or processed along with the reservation check. The asset must then
        /// pass classification before PickAssetForTrip. Pick errors are collected into one message,
        /// and the items are reloaded only if some asset was added.
        /// </summary>
        private async Task HandleAssetEntry(AssetEntryMethod entryMethod, string tag = null, TagType? tagType = null)
        {
            if (IsOffline())
            {
                Adapter.ShowToast(LocalizableStrings.NetworkOffline);
                return;
            }
            
            if (lineItems == null)
            {
                Adapter.ShowToast(LocalizableStrings.UnableToAddAssetsDataNotLoaded);
                return;
            }

            var assetsToAdd = await RetrieveAssetsToAdd(entryMethod, tag);
            if (assetsToAdd != null && assetsToAdd.Any())
            {
                var assetWasAdded = false;
                var errorMessages = new List<string>();

                foreach (var assetEntryResult in assetsToAdd)
                {
                    // When alerts are skipped for this tag type, ReservedAssetCheck is skipped as
                    // well, and the asset goes straight to classification.
                    if (tagType.HasValue && ShouldSkipAssetAlerts(tagType.Value))
                    {
                        if (assetEntryResult.Asset != null)
                        {
                            assetEntryResult.Asset.WasLookupAlertSkipped = true;
                            assetEntryResult.Asset.WasAssetNoteAlertSkipped = true;
                        }
                    }
                    else
                    {
                        await assetAlertDisplayService.ProcessAlerts(Adapter, assetEntryResult);

                        if (await ReservedAssetCheck(assetEntryResult))
                        {
                            continue;
                        }
                    }
                    
                    if (await ValidateAssetClassification(assetEntryResult))
                    {
                        var tripResult = await locationsService.PickAssetForTrip(
                            Action, assetEntryResult.Asset.TagValueOrDefault());

                        if (tripResult.IsInvalid)
                        {
                            errorMessages.Add(assetEntryResult.Asset.BuildErrorMessage(tripResult.ErrorMsg));
                        }
                        else if (tripResult.Data != null)
                        {
                            await assetAlertDisplayService.ProcessAlerts(Adapter, tripResult.Data);
                        }

                        // This runs whenever an asset exists, even if PickAssetForTrip reported an
                        // error just above. So the last-added label updates and a reload still
                        // happens.
                        if (assetEntryResult.Asset != null)
                        {
                            Adapter.LastAddedAssetIdentifier =
                                assetEntryResult.Asset.DisplayNameWithProductCode;
                            assetWasAdded = true;
                        }
                    }
                }

                if (errorMessages.Any())
                {
                    var message = string.Join("\n", errorMessages);
                    await Adapter.ShowErrorMessageAsync(LocalizableStrings.UnableToAddAssetsToTrip + "\n\n" + message, LocalizableStrings.UnableToAddAssetsToTripTitle);
                }

                if (assetWasAdded)
                {
                    await LoadTripItems();
                }
            }
        }

        /// <summary>
        /// Decides whether an asset may be picked onto this trip. It compares the asset's product
        /// code with the asset line items, and when nothing matches, it applies the
        /// reclassification and over-ordering settings. It returns false when there is no data yet
        /// or the asset has no product code.
        /// </summary>
        private async Task<bool> ValidateAssetClassification(ItemEntryResult itemEntryResult)
        {
            if (lineItems == null || itemEntryResult?.Asset?.ProductCode == null)
            {
                return false;
            }

            var assetProductCode = itemEntryResult.Asset.ProductCode.Id;
            var assetEmptyProductCode = itemEntryResult.Asset.ProductCode.EmptyProductCodeId;

            bool matchPcToLineItemPc(int productCodeId, LoadLineItem l) => l.IsAssetLineItem && productCodeId == l.ProductCode?.Id;
            bool matchPcToLineItemEmptyPc(int productCodeId, LoadLineItem l) => l.IsAssetLineItem && productCodeId == l.ProductCode?.EmptyProductCodeId;

            // A direct match on product code id always counts. With
            // SkipAssetEmptyProductCodeSwitching on, an empty-code link in either direction also
            // counts. The && binds tighter than ||, so the second check needs the asset to have an
            // empty product code. For example, an asset with code 10 and empty code 11 matches a
            // line for code 11 only when that setting is on.
            var hasProductCodeInCart = lineItems.Any(l => 
                matchPcToLineItemPc(assetProductCode, l) || (deviceConfig.SkipAssetEmptyProductCodeSwitching && (
                    matchPcToLineItemEmptyPc(assetProductCode, l) || assetEmptyProductCode.HasValue && matchPcToLineItemPc(assetEmptyProductCode.Value, l)
                )));

            // Containers are accepted without a product code match.
            if (!hasProductCodeInCart && !itemEntryResult.IsContainer)
            {
                // Without reclassification, a mismatch is refused with an error unless loading
                // more than ordered is enabled, in which case it is accepted.
                if (!deviceConfig.AllowReclassificationDuringSortTrip)
                {
                    if (!deviceConfig.EnableLoadingMoreThanOrderedOnSortTrip)
                    {
                        await Adapter.ShowErrorMessageAsync(LocalizableStrings.CantAddToSortTripNoMatchingProductCode, string.Empty);
                        return false;
                    }
                    return true;
                }
                
                var message = !deviceConfig.EnableLoadingMoreThanOrderedOnSortTrip ?
                              LocalizableStrings.AssetProductCodeDoesNotMatchReclassificationRequired :
                              LocalizableStrings.AssetProductCodeDoesNotMatchReclassifyPrompt;
                var confirm = await Adapter.ConfirmAsync(LocalizableStrings.ReclassifyAssetTitle, message, LocalizableStrings.Yes, LocalizableStrings.No);
                if (confirm)
                {
                    return await ReclassifyAsset(itemEntryResult);
                }

                // Declining reclassification still allows the pick when loading more than ordered
                // is enabled.
                return deviceConfig.EnableLoadingMoreThanOrderedOnSortTrip;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when reclassification completed. The sequence is: collect the initial
        /// data, optionally run a fresh online lookup, run the reclassify processor, check the
        /// product code against the lines, and create the reclassification record.
        /// </summary>
        private async Task<bool> ReclassifyAsset(ItemEntryResult itemEntryResult)
        {
            if (!await reclassifyService.CollectInitialDataForReclassification(Adapter, itemEntryResult.Asset))
            {
                return false;
            }

            var reclassifyProcessor = IoC.Resolve<ReclassifyAssetProcessor>();

            // In ConnectedGenerateProductCodes mode, an asset with no custom info properties is
            // looked up again online. Its empty properties are then filled from that result before
            // processing.
            if (deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedGenerateProductCodes &&
                itemEntryResult.Asset.CustomAssetInfoProperties.None())
            {
                var reclassifyIER = new AssetEntryService(Adapter, ReclassifyScanOptions);
                var result = await reclassifyIER.ResolveAsset(Action, itemEntryResult.Asset.Tag, serialNumber: itemEntryResult.Asset.SerialNumber);

                if (result.HasError)
                {
                    await Adapter.ShowErrorMessageAsync(result.ErrorMessage);
                    return false;
                }

                itemEntryResult.Asset.ReplaceEmptyPropertiesWithValuesFrom(result.Asset);
            }

            if (await reclassifyProcessor.ProcessAsync(new AssetEntryProcessorParameters
                {
                    Adapter = Adapter,
                    ItemEntryResult = itemEntryResult
                }))
            {
                // Checked after processing. If the asset's product code still has no asset line
                // and loading more than ordered is disabled, the pick is refused with a toast and
                // no record is created.
                if (!deviceConfig.EnableLoadingMoreThanOrderedOnSortTrip && lineItems.DoesNotIncludeAssetLineWith(itemEntryResult.Asset.ProductCode.Id))
                {
                    Adapter.ShowToast(LocalizableStrings.NoMatchingProductCodeForAsset.FormatUsing(itemEntryResult.Asset.ProductCode.ItemDisplayName));
                    return false;
                }

                // The same UTC timestamp is passed for both date arguments.
                var reclassifyDate = DateTime.UtcNow;
                var reclassificationHasError = false;

                await Adapter.ShowProgressIndicatorFor(async () =>
                {
                    try
                    {
                        await assetsService.CreateReclassifyAssetsRecord(reclassifyDate, reclassifyDate,
                            new List<AssetEntry>
                            {
                                itemEntryResult.Asset
                            }, itemEntryResult.Asset.ProductCode.Id, new DynamicFormEntry[0], Action.Geolocations);
                    }
                    catch (Exception ex)
                    {
                        // Any exception turns into a false result. The message depends on whether
                        // the network is offline, and the exception is tracked with the asset id
                        // and the product code id.
                        reclassificationHasError = true;
                        if (networkStatusProvider.IsOffline)
                        {
                            await Adapter.ShowErrorMessageAsync(LocalizableStrings.CannotReclassifyOffline);
                        }
                        else
                        {
                            await Adapter.ShowErrorMessageAsync(LocalizableStrings.BadRequestMessage);
                        }

                        eventTracker.TrackException(ex, new Dictionary<string, string>
                        {
                            { "AssetId", itemEntryResult?.Asset?.AssetId?.ToString() },
                            { "NewProductCodeId", itemEntryResult?.Asset?.ProductCode?.Id.ToString() }
                        });
                    }
                }, message: LocalizableStrings.ReclassifyingAssetPleaseWait);

                return !reclassificationHasError;
            }
            return false;
        }

        #endregion

        #region HeaderMenu
        /// <summary>
        /// Records the pause and cancels the action through WorkflowNavigation.
        /// </summary>
        private void Pause()
        {
            eventTracker.TrackEvent("Pause Sort Trip");
            WorkflowNavigation.CancelAction(Adapter);
        }

        /// <summary>
        /// Walks the hard goods lines with nothing picked and completes each eligible one through
        /// OnSetHardGoodsCompleted. Lines that need lot numbers are skipped and trigger a single
        /// toast at the end. The query keeps reading the list it was built from, even though each
        /// completion reloads and replaces lineItems.
        /// </summary>
        private async Task PickAllHardGoodsAsync()
        {
            var showInfoMsg = false;
            var pickHardGoodugeItems = lineItems.Where(lineItem => lineItem.IsHardGoodsLineItem && lineItem.ActualQuantity == decimal.Zero);
            foreach (var lineItem in pickHardGoodugeItems)
            {
                if (!IsHardGoodLineItemWithNoItems(lineItem))
                {
                    showInfoMsg = true;
                    continue;
                }

                await OnSetHardGoodsCompleted(lineItem);
            }

            if (showInfoMsg)
            {
                Adapter.ShowToast(LocalizableStrings.SortTripNotAllHardGoodsPicked);
            }
        }

        /// <summary>
        /// The pick-all menu item is enabled only when the setting is on, hard goods may be
        /// updated, the device is online, and at least one loaded line is a hard goods line with
        /// nothing picked and no lot number needed.
        /// </summary>
        private bool ShouldEnablePickAllHardGoodsMenuItem()
        {
            return deviceConfig.EnableMarkAllHardGoodsAsPicked && IsHardGoodUpdateAllowed && IsOnline()
                && lineItems.HasItems() && lineItems.Any(IsHardGoodLineItemWithNoItems);
        }
        #endregion
    }
}
