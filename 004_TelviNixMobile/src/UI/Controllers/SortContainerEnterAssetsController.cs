/*
 * Drives the screen for entering assets, not-scanned assets and hard goods into a container during
 * a sort action, and keeps a server-loaded list of the container's items in step with it.
 * Initialization wires the adapter callbacks, reads an optional maximum capacity and adds any
 * assets carried on the action, setting aside those beyond capacity. It then loads the container
 * contents from the server. Every entry path (hardware scan, scan or key-in modal, product
 * selection, delete, restart) calls the containers service and then reloads through
 * LoadContainerItems, which recounts items and calls Validate to set the warning and whether the
 * user may continue. The containerItems field is the shared state; in the maintenance sort
 * variant, newly entered assets go to a maintenance child action instead of triggering a reload.
 */
using Sentry;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications.ActionPrerequisiteSpecifications;
using TelviNix.Mobile.Data.Repositories.Reference;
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
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Controllers;

public class SortContainerEnterAssetsController : BaseActionController<ISortContainerEnterAssetsAdapter, BaseSortContainerAction, SortContainerEnterAssetsController>
{
    /// <summary>
    /// Used both as the id looked up for the send-to-maintenance mobile action and as the child
    /// action id started for maintenance.
    /// </summary>
    private const int MaintenanceActionCode = 102;
    /// <summary>
    /// Child action id passed when the add-new-or-edit menu item starts a child action.
    /// </summary>
    private const int AddNewOrEditActionCode = 0;
    /// <summary>
    /// Custom info type id read against the container's product code; its IntegerValue becomes
    /// maxCapacity.
    /// </summary>
    private const int MaximumSortCapacityForContainerTypeId = 275;

    private readonly INavigationProvider navigationProvider;
    private readonly ContainersService containersService;
    private readonly AssetEntryService assetEntryService;
    private readonly DeviceConfig deviceConfig;
    private readonly IPreferencesManager preferencesManager;
    private readonly IEventTracker eventTracker;
    private readonly AssetEntryValidator assetEntryValidator;
    private readonly CustomInfoRepository customInfoRepository;
    private readonly AssetAlertDisplayService assetAlertDisplayService;
    private readonly LookupRepository lookupRepository;
    private readonly SendToMaintenancePrerequisitesSpecification sendToMaintenancePrerequisitesSpecification;

    /// <summary>
    /// Items from the last successful server load. It stays null until a load succeeds and is set
    /// back to null when a load fails; most readers treat null as an empty container.
    /// </summary>
    private List<IEnteredItem> containerItems;
    /// <summary>
    /// Set only at the end of InitializeAsync, so OnNetworkConnected does not add transfers or load
    /// items before setup has finished.
    /// </summary>
    private bool initialized;
    /// <summary>
    /// Null means no capacity limit: no "x of y" count display, no AtMaxCapacity block and no
    /// over-capacity split.
    /// </summary>
    private int? maxCapacity;
    /// <summary>
    /// Computed once during InitializeAsync; both menu visibility and
    /// ShouldCollectMaintenanceReasons depend on it.
    /// </summary>
    private bool canUseSendToMaintenanceAction;

    public SortContainerEnterAssetsController(ISortContainerEnterAssetsAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        containersService = IoC.Resolve<ContainersService>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        // ScanOptions is evaluated here, before InitializeAsync sets maxCapacity and the
        // maintenance flag, so the options object built for this call has a null MaxEntryQuantity.
        assetEntryService = new AssetEntryService(Adapter, ScanOptions);
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        eventTracker = IoC.Resolve<IEventTracker>();
        assetEntryValidator = IoC.Resolve<AssetEntryValidator>();
        customInfoRepository = IoC.Resolve<CustomInfoRepository>();
        assetAlertDisplayService = IoC.Resolve<AssetAlertDisplayService>();
        lookupRepository = IoC.Resolve<LookupRepository>();
        sendToMaintenancePrerequisitesSpecification = IoC.Resolve<SendToMaintenancePrerequisitesSpecification>();
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = RfidScanAcceptance.MultipleScan;

        await base.InitializeAsync();

        // Callbacks are assigned after base initialization; KeyIn and AddProduct are wired only
        // when the config and action allow them.
        Adapter.Scan = Scan;
        Adapter.Pause = Pause;
        Adapter.Restart = Restart;

        if (deviceConfig.SortContainerAllowKeyedInTrackNums)
            Adapter.KeyIn = KeyIn;

        if (Action.AllowsNotScannedsAndHardGoods)
            Adapter.AddProduct = AddProduct;

        Adapter.DeleteSelected = DeleteSelected;
        Adapter.AssetSelected = AssetSelected;
        Adapter.CancelEdit = CancelEdit;
        Adapter.ContainerTag = Action.Container.TagValueOrDefault();
        Adapter.LastAddedAssetIdentifier = null;

        // Each access of SendToMaintenanceAction builds a new Lazy, so this expression runs the
        // repository lookup twice: once for the null check and once for the specification.
        canUseSendToMaintenanceAction = SendToMaintenanceAction.Value != null &&
                                        sendToMaintenancePrerequisitesSpecification.IsSatisfied(
                                            SendToMaintenanceAction.Value, null);

        // SingleOrDefault yields null when no custom info row exists, which leaves capacity
        // unlimited; more than one row makes it throw.
        maxCapacity = customInfoRepository.GetByItemIdAndTypeId(Action.Container.ProductCode.Id, MaximumSortCapacityForContainerTypeId).SingleOrDefault()?.IntegerValue;

        if (ShouldShowAddNewOrEditMenuItem)
            Adapter.AddMenuItem(LocalizableStrings.AddNewOrEditAssetMenuItem, AddNewOrEditAsset);

        if (ShouldShowSendToMaintenanceMenuItem)
        {
            var menuItemText = SendToMaintenanceAction.Value.Name ?? LocalizableStrings.SendToMaintenance;
            Adapter.AddMenuItem(menuItemText, SendToMaintenance);
        }

        // Transfers are added before the load so the displayed list includes them. When a capacity
        // is set, AddTransferItems has already loaded once itself.
        await Adapter.ShowProgressIndicatorFor(async () =>
        {
            await AddTransferItems();
            await LoadContainerItems();
        }, message: LocalizableStrings.RetrievingContainerItemsProgressIndicatorMessage);

        initialized = true;
    }

    /// <summary>
    /// Shown only when asset editing during sort is allowed and the add-new mode is
    /// generic-with-lookup.
    /// </summary>
    private bool ShouldShowAddNewOrEditMenuItem =>
        deviceConfig.AllowEditAssetDuringSortActions &&
        deviceConfig.AddNewModeTAMobile7 == TAMobile7AddNewModes.GenericWithLookup;

    /// <summary>
    /// Hidden in the maintenance sort variant, where ShouldCollectMaintenanceReasons already routes
    /// entered assets to the maintenance child action.
    /// </summary>
    private bool ShouldShowSendToMaintenanceMenuItem =>
        canUseSendToMaintenanceAction &&
        Action is not SortContainerForMaintenanceAction;

    /// <summary>
    /// Refresh re-reads the container tag and revalidates from the cached items; it does not reload
    /// from the server.
    /// </summary>
    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        Adapter.ContainerTag = Action.Container.TagValueOrDefault();
        Validate();
    }

    /// <summary>
    /// Work skipped while offline is retried here. Pending transfers are added, and the items are
    /// loaded only if no successful load has happened yet; otherwise only validation reruns.
    /// </summary>
    protected override async Task OnNetworkConnected()
    {
        await base.OnNetworkConnected();

        if (!initialized) return;

        await AddTransferItems();

        if (containerItems == null)
        {
            await LoadContainerItems();
        }
        else
        {
            Validate();
        }
    }

    /// <summary>
    /// Revalidating while offline disables continuing and can show the offline warning for pending
    /// assets.
    /// </summary>
    protected override async Task OnNetworkDisconnected()
    {
        await base.OnNetworkDisconnected();
        Validate();
    }

    private void CancelEdit()
    {
        Adapter.DeselectAllAssets();
        Adapter.ShowToolbar();
    }

    /// <summary>
    /// Switches between the contextual menu and the toolbar depending on whether anything is still
    /// selected.
    /// </summary>
    private void AssetSelected()
    {
        if (Adapter.SelectedItems.Any())
            Adapter.ShowContextualMenu();
        else
            Adapter.ShowToolbar();
    }

    /// <summary>
    /// Deletes the selected items one by one, grouped by entry type. A failure on one item shows a
    /// toast and the loop continues. The list is reloaded afterwards whether or not every removal
    /// succeeded.
    /// </summary>
    private async Task DeleteSelected()
    {
        var selectedItems = Adapter.SelectedItems?.ToList();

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

        var confirmed =
            await Adapter.ConfirmAsync(LocalizableStrings.ConfirmItemDeleteTitle, LocalizableStrings.ConfirmItemDeleteMessage, LocalizableStrings.Yes, LocalizableStrings.No);

        if (!confirmed) return;

        eventTracker.TrackEvent("Remove Sort Container Items");

        await Adapter.ShowProgressIndicatorFor(async () =>
        {
            foreach (var nsAsset in selectedItems.OfType<NotScannedAssetEntry>())
            {
                // A not-scanned line is removed by sending quantity 0 through the add call; hard
                // goods below use the same approach with 0M.
                var response = await containersService.AddNotScannedAssetToContainerSort(Action, nsAsset.ProductCode.Id, 0);

                if (response.IsInvalid)
                    Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToRemoveX0NsAssets.FormatUsing(nsAsset.DisplayName)));
            }

            foreach (var hardGood in selectedItems.OfType<HardGoodEntry>())
            {
                var response = await containersService.AddHardGoodToContainerSort(Action, hardGood.HardGoodProductCodeId, 0M);

                if (response.IsInvalid)
                    Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToRemoveX0HardGoods.FormatUsing(hardGood.DisplayName)));
            }

            foreach (var asset in selectedItems.OfType<AssetEntry>())
            {
                // Serialized assets are the only type removed through a dedicated remove call,
                // identified by tag.
                var response = await containersService.RemoveAssetFromContainerSort(Action, asset.TagValueOrDefault());

                if (response.IsInvalid)
                    Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToRemoveAssetX0.FormatUsing(asset.DisplayName)));
            }
        }, message: LocalizableStrings.RemovingItemsProgressIndicatorMessage);

        Adapter.ShowToolbar();

        // The reload replaces the local list with the server's view, so items whose removal failed
        // reappear.
        await LoadContainerItems();
    }

    /// <summary>
    /// Moves assets carried on the action into the container. When offline, or when the capacity
    /// check cannot load the container, it returns before ClearAssets, so the assets stay pending
    /// and OnNetworkConnected retries them.
    /// </summary>
    private async Task AddTransferItems()
    {
        if (Action.Assets.None()) return;

        if (IsOffline())
        {
            Validate();
            return;
        }

        var assetsBeingTransferred = Action.Assets.ToList();
        var assetsBeingTransferCount = assetsBeingTransferred.Count;

        if (maxCapacity.HasValue)
        {
            await LoadContainerItems();

            if (containerItems == null)
            {
                Validate();
                return;
            }

            // The count of assets already in the container includes containers only when the scan
            // options say to.
            var overCapacity = new OverCapacityDetails
            {
                MaxCapacity = maxCapacity.Value,
                InitialContainerAssetCount = containerItems.AssetItemCount(ScanOptions.IncludeContainersWhenCountingAssets),
                AssetsBeingTransferredCount = assetsBeingTransferCount
            };

            // Example: with 10 carried assets and InitialOverCapacityCount of 3, Take puts the
            // first 3 in OverCapacityAssets and Skip leaves the last 7 to be resolved.
            if (overCapacity.IsOverCapacity)
            {
                var overCapacityAssets = Action.Assets.Take(overCapacity.InitialOverCapacityCount).ToList();
                assetsBeingTransferred = Action.Assets.Skip(overCapacity.InitialOverCapacityCount).ToList();

                overCapacity.AssetsTransferredOnThisRecord = assetsBeingTransferred;
                overCapacity.OverCapacityAssets = overCapacityAssets;

                Action.OverCapacityDetails = overCapacity;
            }
        }

        // The action's asset list is emptied before resolving, so a later call returns early at
        // the None check instead of adding the same assets again.
        Action.ClearAssets();
        var assetsNotAdded = new List<string>();

        await Adapter.ShowProgressIndicatorFor(async () =>
        {
            foreach (var asset in assetsBeingTransferred)
            {
                // The container's own tag and tags already in the container are skipped without
                // any message.
                if (!Action.Container.TagValueOrDefault().AreEqualWhenScrubbed(asset.TagValueOrDefault()) &&
                    !TagAlreadyAdded(asset.TagValueOrDefault()))
                {
                    var assetEntryResult = await assetEntryService.ResolveAsset(Action, asset.Tag, asset.SerialNumber);

                    // Resolution errors are collected and shown together in one dialog after the
                    // progress indicator closes.
                    if (assetEntryResult.HasError)
                        assetsNotAdded.Add(asset.BuildErrorMessage(assetEntryResult.ErrorMessage));
                }
            }
        }, message: LocalizableStrings.AddingTransferredAssetsToContainer);

        if (assetsNotAdded.Any())
        {
            var assetsMessage = string.Join("\n", assetsNotAdded);

            await Adapter.ShowErrorMessageAsync(LocalizableStrings.UnableToAddTransferredAssets + "\n\n" + assetsMessage, LocalizableStrings.UnableToAddTransferredAssetsTitle);
        }

        SaveCrashRecovery();
    }

    /// <summary>
    /// The container asset id is recorded before the offline check, so it is updated even when no
    /// load happens. Offline, the previous containerItems are kept unchanged.
    /// </summary>
    private async Task LoadContainerItems()
    {
        Action.LastLoadedContainerAssetId = Action.Container?.AssetId;

        if (IsOffline())
        {
            Validate();
            return;
        }

        containerItems = await GetContainerItems();

        // On a failed load, the header and item list are cleared and a known count of zero is
        // stored, so the screen does not show stale contents.
        if (containerItems == null)
        {
            Adapter.ShowTableHeader = false;
            Action.SetActionData(ActionDataType.LastKnownItemCount, 0M);
            Adapter.EnteredItemCount = GetEnteredItemCountString(0m);
            Adapter.EnteredItems = null;
            Validate();
            return;
        }

        // The display quantity total, not the list length, drives both the stored
        // LastKnownItemCount and the count label.
        var itemCount = containerItems.GetDisplayQuantityTotal();
        Action.SetActionData(ActionDataType.LastKnownItemCount, itemCount);
        Adapter.EnteredItemCount = GetEnteredItemCountString(itemCount);
        Adapter.EnteredItems = containerItems;
        Adapter.ShowTableHeader = containerItems.Any();

        // Over-capacity assets that now appear in the container, matched with Equals against each
        // entered item, are dropped from the pending over-capacity list.
        var overCapacityAssets = Action.OverCapacityDetails?.OverCapacityAssets;
        if (overCapacityAssets.HasItems())
        {
            var overCapacityAssetsAlreadyEntered = overCapacityAssets
                .Where(oc => containerItems.Any(ci => ci.Equals(oc)))
                .ToList();

            if (overCapacityAssetsAlreadyEntered.Any())
            {
                Action.OverCapacityDetails.OverCapacityAssets = overCapacityAssets
                    .Except(overCapacityAssetsAlreadyEntered)
                    .ToList();
            }
        }

        var deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        // The label reads Next when sort-for-fill record materials is configured, otherwise Save.
        Adapter.NextLabel = deviceConfig.SortForFillRecordMaterials ? LocalizableStrings.MenuNext : LocalizableStrings.MenuSave;

        Validate();
        SaveCrashRecovery();
    }

    /// <summary>
    /// Example: a count of 5 with maxCapacity 20 formats X0OfX1 with 5 and 20; with no capacity,
    /// only the normalized count is shown.
    /// </summary>
    private string GetEnteredItemCountString(decimal count) => maxCapacity.HasValue
            ? LocalizableStrings.X0OfX1.FormatUsing(count.Normalize(), maxCapacity)
            : count.Normalize();

    /// <summary>
    /// Returns null after showing a toast when the response is invalid. Otherwise it builds the
    /// list with serialized assets first, then not-scanned assets, then hard goods, skipping any
    /// section that is absent. Serialized entries are marked as scanned.
    /// </summary>
    private async Task<List<IEnteredItem>> GetContainerItems()
    {
        return await Adapter.ShowProgressIndicatorFor(async () =>
        {
            var tag = Action.Container.TagValueOrDefault();
            var locationTId = preferencesManager.AuthenticationSession.DefaultLocationTId.Value;
            var response = await containersService.GetContainerForSort(Action.ActionId, tag, locationTId, includeChildren: true);

            if (response.IsInvalid)
            {
                Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToLoadContainerDetails));
                return null;
            }

            var containerItems = new List<IEnteredItem>();

            if (response.Data?.Assets != null)
                containerItems.AddRange(
                    response.Data.Assets.Select(a =>
                        new AssetEntry
                        {
                            AssetId = a.AssetTId,
                            Tag = new Tag
                            {
                                Value = a.Tag,
                                EntryMethod = EntryMethod.Scanned
                            },
                            ProductCode = new ProductCode { Id = a.ProductCodeTId, Name = a.ProductCodeName },
                            SerialNumber = a.SerialNumber
                        }));

            if (response.Data?.NotScannedAssets != null)
                containerItems.AddRange(
                    response.Data.NotScannedAssets.Select(ns =>
                        new NotScannedAssetEntry
                        {
                            ProductCode = new ProductCode { Id = ns.ProductCodeTId, Name = ns.ProductCodeName },
                            Quantity = ns.Quantity
                        }));

            if (response.Data?.HardGoods != null)
                containerItems.AddRange(
                    response.Data.HardGoods.Select(hg =>
                        new HardGoodEntry
                        {
                            HardGoodProductCode = new HardGoodProductCode { Id = hg.ProductCodeTId, Name = hg.ProductCodeName },
                            Quantity = hg.Quantity
                        }));

            return containerItems;
        }, message: LocalizableStrings.RetrievingContainerItemsProgressIndicatorMessage);
    }

    /// <summary>
    /// Sets the warning text and the CanContinue flag from the network state, pending assets and
    /// loaded items. Offline with no pending assets, the existing warning text is left unchanged.
    /// </summary>
    private void Validate()
    {
        if (IsOffline() && Action.AllAssets.Any())
        {
            Adapter.WarningMessage = LocalizableStrings.UnableToAddTransferredAssetsOffline;
            Adapter.CanContinue = false;
            return;
        }

        if (IsOnline())
        {
            var warningMessage = "";
            // A null OverCapacityDetails makes the lifted comparison false, so no warning is
            // added.
            if (Action.OverCapacityDetails?.InitialOverCapacityCount > 0)
                warningMessage += LocalizableStrings.OverCapacityWarning.FormatUsing(
                                      Action.OverCapacityDetails.AssetsBeingTransferredCount,
                                      Action.OverCapacityDetails.RemainingCapacity,
                                      Action.OverCapacityDetails.InitialOverCapacityCount) + "\n\n";

            // Trim drops the trailing blank lines, and an empty string clears any previous
            // warning.
            Adapter.WarningMessage = warningMessage.Trim();
        }

        // Continuing requires at least one loaded item and a network connection; a null list
        // counts as false.
        Adapter.CanContinue = containerItems?.Count > 0 && IsOnline();
    }

    private async Task AddProduct()
    {
        // Current not-scanned and hard-good lines are converted to load line items and passed to
        // the workflow as ExistingLineItems; serialized assets are not included.
        var existingLineItems = (containerItems ?? []).OfType<NotScannedAssetEntry>().Select(ns =>
            new LoadLineItem
            {
                ProductCode = ns.ProductCode,
                NonSerializedAssetQuantity = ns.Quantity
            }).Concat((containerItems ?? []).OfType<HardGoodEntry>().Select(hg =>
            new LoadLineItem
            {
                HardGoodProductCode = hg.HardGoodProductCode,
                NonSerializedHardGoodQuantity = hg.Quantity
            }));

        // Search covers hard goods only when they are enabled on the device; otherwise it covers
        // active product codes without limiting them to container product codes.
        var searchOptions = deviceConfig.IsHardGoodsEnabled
            ? SearchOptions.ActiveProductCodesAndHardGoods(Action.ActionId)
            : SearchOptions.ActiveProductCodes(Action.ActionId, limitToContainerProductCodes: false);

        var result = await navigationProvider.StartSecondaryWorkflow<ProductEntryResult>(
            Adapter,
            SecondaryWorkflowType.SelectProductAndQuantityForLoad,
            new SelectProductForLoadOptions
            {
                SearchOptions = searchOptions,
                HideOrderInfo = true,
                ExistingLineItems = existingLineItems
            });

        // A null result, for example after the workflow is backed out of, saves nothing, but the
        // reload below still runs.
        if (result?.NotScannedEntryResult != null)
            foreach (var nsAsset in result.NotScannedEntryResult.Assets)
                await SaveNsAsset(nsAsset);

        if (result?.HardGoodEntry != null)
            await SaveHardGood(result.HardGoodEntry);

        await LoadContainerItems();
    }

    private async Task SaveNsAsset(NotScannedAssetEntry nsAsset)
    {
        var response = await containersService.AddNotScannedAssetToContainerSort(Action, nsAsset.ProductCode.Id, nsAsset.Quantity);

        if (response.IsInvalid)
            Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToAddNotScannedsToContainer));
    }

    private async Task SaveHardGood(HardGoodEntry hardGood)
    {
        var response = await containersService.AddHardGoodToContainerSort(Action, hardGood.HardGoodProductCodeId, hardGood.Quantity);

        if (response.IsInvalid)
            Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToAddHardGoodsToContainer));
    }

    /// <summary>
    /// Checks run in order: offline, capacity, validator, container-into-itself, duplicate, then
    /// server resolution. Each rejection returns early, and most of them show a toast and a failure
    /// notification.
    /// </summary>
    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        if (IsOffline()) return;
        if (AtMaxCapacity()) return;

        Adapter.LastAddedAssetIdentifier = null;

        var entryItem = assetEntryValidator.ValidateHardwareScan(value, Action.Assets, NotifyUser, Adapter.ShowToast);

        if (entryItem == null) return;

        if(Action.Container.TagValueOrDefault().AreEqualWhenScrubbed(value))
        {
            Adapter.ShowToast(LocalizableStrings.CannotAddContainerToItselfMessage);
            NotifyUser(success: false);
            return;
        }

        if (TagAlreadyAdded(value))
        {
            Adapter.ShowToast(LocalizableStrings.AssetAlreadyAdded.FormatUsing(value));
            NotifyUser(success: false);
            return;
        }

        var assetEntryResult = await assetEntryService.ResolveAsset(Action, entryItem.Tag, entryItem.SerialNumber);

        if (assetEntryResult.HasError)
        {
            Adapter.ShowToast(assetEntryResult.ErrorMessage);

            // NotifyUser is called here only when HasNotNotified is false.
            if (!assetEntryResult.HasNotNotified)
                NotifyUser(success: false);

            return;
        }

        Adapter.LastAddedAssetIdentifier = assetEntryResult.Asset.DisplayNameWithProductCode;
        Adapter.ContainerTag = Action.Container.TagValueOrDefault();
        await assetAlertDisplayService.ProcessAlerts(Adapter, assetEntryResult);

        // In the maintenance variant, the resolved asset goes to the maintenance child action
        // instead of triggering a reload.
        if (ShouldCollectMaintenanceReasons)
            StartChildAction(MaintenanceActionCode, [assetEntryResult.Asset]);
        else
            await LoadContainerItems();
    }

    /// <summary>
    /// Only serialized entries are compared, using scrubbed tag equality; a null list counts as no
    /// match.
    /// </summary>
    private bool TagAlreadyAdded(string tag)
    {
        if (containerItems == null) return false;

        return containerItems.OfType<AssetEntry>().Any(ae => ae.TagValueOrDefault().AreEqualWhenScrubbed(tag));
    }

    /// <summary>
    /// A new options object is built on each access, so it reflects the current maxCapacity and
    /// maintenance state at that moment.
    /// </summary>
    private AssetsEntryOptions ScanOptions => new()
    {
        LookupType = LookupTypes.AddAssetToContainerSort,
        PreferredKeyInMode = KeyInMode.BarcodeOnly,
        DisableKeyIn = !deviceConfig.SortContainerAllowKeyedInTrackNums,
        MaxEntryQuantity = this.GetMaxEntryQuantity(),
        SuppressCrashRecovery = true
    };

    private int? GetMaxEntryQuantity() => ShouldCollectMaintenanceReasons
        ? 1 // A max quantity of 1 is necessary if we're sending assets directly to maintenance as this logic will result in asset-by-asset maintenance reason entry.
        : maxCapacity;

    private async Task Scan() => await GetAssetsUsing(MobileViews.ScanAssets);

    private async Task KeyIn() => await GetAssetsUsing(MobileViews.ManualAssetEntry);

    /// <summary>
    /// Example: with maxCapacity 20, a display total of 19 allows entry, while a total of 20 shows
    /// the at-capacity toast and returns true.
    /// </summary>
    private bool AtMaxCapacity()
    {
        if (maxCapacity.DoesNotHaveValue()) return false;
        if ((containerItems ?? []).GetDisplayQuantityTotal() < maxCapacity.Value) return false;

        Adapter.ShowToast(LocalizableStrings.ContainerAtMaxCapacityMessage.FormatUsing(maxCapacity));

        return true;
    }

    /// <summary>
    /// A copy of the current items is passed to the modal as data. A null result becomes an empty
    /// list, which leads to a reload rather than a child action.
    /// </summary>
    private async Task GetAssetsUsing(MobileViews mobileView)
    {
        if (IsOffline()) return;
        if (AtMaxCapacity()) return;
        var entryResults = await navigationProvider.ShowModalAsync<List<ItemEntryResult>>(
            Adapter,
            mobileView,
            ScanOptions,
            data: containerItems?.ToList());
        var assets = entryResults?.Select(aer => aer.Asset).ToList() ?? [];

        if (assets.Any() && ShouldCollectMaintenanceReasons)
        {
            StartChildAction(MaintenanceActionCode, assets);
        }
        else
        {
            await LoadContainerItems();
        }
    }

    private bool ShouldCollectMaintenanceReasons =>
        canUseSendToMaintenanceAction &&
        Action is SortContainerForMaintenanceAction;

    /// <summary>
    /// Cancels the action through workflow navigation without any containers service call.
    /// </summary>
    private void Pause()
    {
        eventTracker.TrackEvent("Pause Sort Container");
        WorkflowNavigation.CancelAction(Adapter);
    }

    /// <summary>
    /// After confirmation, the restart is requested and the items are reloaded even when the
    /// request fails.
    /// </summary>
    private async Task Restart()
    {
        var confirmed = await Adapter.ConfirmAsync(LocalizableStrings.ConfirmRestartSortTitle, LocalizableStrings.ConfirmRestartSortMessage, LocalizableStrings.Yes,
            LocalizableStrings.No);

        if (confirmed)
        {
            eventTracker.TrackEvent("Restart Container");
            Adapter.LastAddedAssetIdentifier = null;

            var response = await containersService.RestartContainer(Action);

            if (response.IsInvalid)
                Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToRestartSortError));

            await LoadContainerItems();
        }
    }

    private async Task AddNewOrEditAsset() =>
        await SelectContainerItemAndStartChildAction(AddNewOrEditActionCode, LocalizableStrings.AddOrEditADifferentAsset);
    
    private async Task SendToMaintenance()
    {
        var msg = LocalizableStrings.SendADifferentAssetToMaintenanceX0.FormatUsing(SendToMaintenanceAction.Value.Name);
        await SelectContainerItemAndStartChildAction(MaintenanceActionCode, msg);
    }

    /// <summary>
    /// Will prompt the user to select an asset from the container and start the child action passing the container item selected forward as part of a list of assets.
    /// If no assets are in the container, child action will start without an asset.
    /// </summary>
    /// <param name="childActionId">child action id</param>
    /// <param name="anotherAssetSecondaryText">text used to explain list item for navigation into entry view</param>
    private async Task SelectContainerItemAndStartChildAction(int childActionId, string anotherAssetSecondaryText)
    {
        AssetEntry asset = null;
        var assetEntries = (containerItems ?? []).OfType<AssetEntry>().ToArray();

        if (assetEntries.HasItems())
        {
            var selectionResult = await SelectAsset(assetEntries, anotherAssetSecondaryText);

            // A cancelled selection aborts without starting the child action; an empty container
            // skips the selection and starts the action with no asset.
            if (selectionResult.Canceled) return;

            asset = selectionResult.Item;
        }

        var initialAssetList = asset.NullOr(a => a.AsList()) ?? [];
        StartChildAction(childActionId, initialAssetList);
    }

    /// <summary>
    /// The Lazy is recreated on each property access, so every .Value triggers a new repository
    /// lookup.
    /// </summary>
    private Lazy<MobileAction> SendToMaintenanceAction => new(() => lookupRepository.GetMobileActionById(MaintenanceActionCode));
}
