/*
 * Drives an edit screen for one maintenance service item. Initialize seeds a result object from
 * the options, wires the adapter's callbacks and draws the asset list. Assets come from a scan
 * modal, from a key-in modal when the device config allows it, or from hardware scans routed
 * through a sub-controller that is given SaveAssets and UpdateAssetList as callbacks. Result is
 * null until Initialize runs, so it must precede any scan or hardware event. The resolution-code
 * row exists only when the config enables it, and its required flag follows whether any assets
 * exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class EditMaintenanceServiceItemComponentController : BaseComponentController<IEditMaintenanceServiceItemComponentAdapter, IAdapter>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly EnterAssetsHardwareScanSubController hardwareScanHandler;
        private readonly INavigationProvider navigationProvider;
        private readonly AssetsEntryOptions scanOptions;
        private Input<string> notesInput;
        private SearchableRowComponentController<DeliveryServiceReasonCode> resolutionCodeSearchRow;

        /// <summary>
        /// Starts as an empty action; UpdateAssetList still uses a null-conditional invoke, so
        /// assigning null does no harm.
        /// </summary>
        public Action OnAssetsUpdated { private get; set; } = () => { };

        public EditMaintenanceServiceItemComponentController(IEditMaintenanceServiceItemComponentAdapter adapter, IAdapter parentAdapter) : base(adapter, parentAdapter)
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            navigationProvider = IoC.Resolve<INavigationProvider>();

            // When the current action is not a maintenance work order, scanOptions stays null and
            // that null goes to the sub-controller and the modal views.
            if (AppData.CurrentAction is MaintenanceWorkOrderAction workOrderAction)
            {
                scanOptions = workOrderAction.ScanOptions;
            }

            // Handing over SaveAssets and UpdateAssetList makes hardware-scanned assets land in
            // the same Result list as modal entries.
            hardwareScanHandler = new EnterAssetsHardwareScanSubController(parentAdapter, scanOptions)
            {
                NotifyUser = NotifyUser,
                Refresh = UpdateAssetList,
                SaveAssets = SaveAssets
            };
        }

        public EditMaintenanceServiceItemResult Result { get; private set; }

        public void Initialize(EditMaintenanceServiceItemOptions options)
        {
            // A null options is treated as empty options, so Result is never null after this; a
            // missing Assets list becomes a new empty list, otherwise the caller's list object
            // itself is edited.
            options ??= new EditMaintenanceServiceItemOptions();
            var serviceProductCode = options.ServiceProductCode;

            Result = new EditMaintenanceServiceItemResult
            {
                ServiceProductCode = serviceProductCode,
                Notes = options.Notes,
                ResolutionCode = options.ResolutionCode,
                Assets = options.Assets ?? new List<AssetEntry>()
            };

            Adapter.ServiceItemName = serviceProductCode?.Name;
            Adapter.ServiceItemDescription = serviceProductCode?.Description;
            Adapter.Comments = options.LineItemComments.NullOr(x => $"{LocalizableStrings.LabelComments}: {x}");

            // The row is built before UpdateAssetList below, so its required indicator is set on
            // first display.
            InitializeResolutionCodeRowIfNeeded(Result);
            InitializeNotes(Result);

            if (deviceConfig.AllowKeyingInOfBarcodeDuringMaintenance)
                Adapter.KeyIn = KeyIn;

            Adapter.Scan = Scan;
            Adapter.AssetSelectionChanged = AssetSelectionChanged;
            Adapter.CancelSelectionsClicked = CancelSelections;
            Adapter.DeleteSelectionsClicked = DeleteSelections;

            UpdateAssetList();
        }

        public string Instructions
        {
            set => Adapter.Instructions = value;
        }

        public async Task OnHardwareScan(string value, TagType tagType)
        {
            // ToList passes a copy, so assets added through SaveAssets during this scan don't
            // change the list the handler received.
            await hardwareScanHandler.OnHardwareScan(value, tagType, Result.Assets.ToList());
        }

        private void InitializeResolutionCodeRowIfNeeded(EditMaintenanceServiceItemResult serviceItem)
        {
            if (deviceConfig.ShowResolutionCodeSearchRow() == false)
            {
                Adapter.ShowResolutionCodeSearch = false;
                return;
            }

            Adapter.ShowResolutionCodeSearch = true;

            // Picking a code writes it straight into the result passed in.
            resolutionCodeSearchRow = new SearchableRowComponentController<DeliveryServiceReasonCode>
                (Adapter.ResolutionCodeSearch, ParentAdapter, ResolutionCodeSearchOptions, new SearchableRowConfig<DeliveryServiceReasonCode>
                {
                    SelectedAction = (code, _) => serviceItem.ResolutionCode = code
                });

            resolutionCodeSearchRow.Initialize();
            resolutionCodeSearchRow.DisplayText = serviceItem.ResolutionCode?.Code;
        }

        private SearchOptions ResolutionCodeSearchOptions => SearchOptions.DeliveryServiceReasonCodes(ResolutionCodeRequired);
        /// <summary>
        /// Required only when the config demands it and at least one asset exists; with zero assets
        /// it is never required. The search options read this once at row creation, while later
        /// asset changes only update the indicator.
        /// </summary>
        private bool ResolutionCodeRequired => deviceConfig.ResolutionCodeIsRequired() && Result.Assets.Any();

        private void InitializeNotes(EditMaintenanceServiceItemResult serviceItem)
        {
            // The setter writes edits back into the result's Notes.
            notesInput = new Input<string>(serviceItem?.Notes, s => serviceItem.Notes = s);
            Adapter.ServiceItemNotes = notesInput;
        }

        private async Task Scan()
        {
            await GetAssetsUsing(MobileViews.ScanAssets);
        }

        private async Task KeyIn()
        {
            await GetAssetsUsing(MobileViews.ManualAssetEntry);
        }

        private async Task GetAssetsUsing(MobileViews mobileView)
        {
            var output = await navigationProvider.ShowModalAsync<List<ItemEntryResult>>
            (
                ParentAdapter,
                mobileView,
                scanOptions,
                Result.Assets.OfType<IEnteredItem>().ToList()
            );

            // Every returned entry is appended; nothing checks for duplicates against assets
            // already in the result.
            await SaveAssets(output);

            UpdateAssetList();
        }

        public Task SaveAssets(IEnumerable<ItemEntryResult> assets)
        {
            foreach (var asset in assets)
                Result.Assets.Add(asset.Asset);

            return Task.CompletedTask;
        }

        public void UpdateAssetList()
        {
            // Only assets that implement IEnteredItem are shown.
            Adapter.EnteredItems = Result.Assets.OfType<IEnteredItem>().ToList();
            OnAssetsUpdated?.Invoke();

            // The row is null when the config hides resolution-code search.
            if (resolutionCodeSearchRow != null)
                resolutionCodeSearchRow.ShowRequiredIndicator = ResolutionCodeRequired;
        }

        private void AssetSelectionChanged()
        {
            Adapter.ShowContextMenu = Adapter.SelectedItems.Any();
        }

        private void DeleteSelections()
        {
            // The selection is copied first, and only AssetEntry items in it are removed.
            foreach (var asset in Adapter.SelectedItems.OfType<AssetEntry>().ToList())
                Result.Assets.Remove(asset);

            UpdateAssetList();
            // Re-evaluates the context menu, hiding it once nothing is selected.
            AssetSelectionChanged();
        }

        private void CancelSelections()
        {
            // Only hides the menu; the adapter's selection itself is left as it is.
            Adapter.ShowContextMenu = false;
        }
    }
}
