/*
 * Defines two actions used around deliveries. SimpleDeliveryAction saves through DeliveriesService
 * and turns off manual order entry. It rejects orders that mix ships with returns or that contain
 * hard goods, service, bulk tank or order charge lines. SimpleSortContainerForDeliveryAction scans
 * assets into one container and saves through ContainersService. It offers a restart menu item
 * that wipes the scans after the user confirms. Both choose the simple or regular scan assets
 * screen from the action's GenericConfig, and a null config means the regular one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Actions
{
    public class SimpleDeliveryAction : DeliveryAction
    {
        private readonly DeliveriesService service;
        public readonly GenericConfig genericConfig;

        public SimpleDeliveryAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
            : base(action, config, state, geolocationService)
        {
            service = IoC.Resolve<DeliveriesService>();
            // GenericConfig comes from the MobileAction and may be null; ScanAssetsView guards
            // against that.
            this.genericConfig = action.GenericConfig;
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            await service.CreateDelivery(this);
        }

        public override bool IsOrderSupported(Order order)
        {
            // Line items come from AppData.CurrentAction, not necessarily this instance. If that
            // action is not a SimpleDeliveryAction, or the order has no line items, the order is
            // accepted.
            var lineItems = (AppData.CurrentAction as SimpleDeliveryAction)?.GetLineItems(order);

            if (lineItems is null || lineItems.None())
                return true;

            //A single delivery does not support mixed ships and returns
            var shipsOnly = false;
            // Each flag records whether any line so far had ships, or had returns. A line with
            // neither sets no flag. Example: lines [ships] then [returns] set the first flag on
            // pass one and the second on pass two, so the order is rejected on pass two.
            var returnsOnly = false;
            foreach (var lineItem in lineItems)
            {
                if (lineItem.HasShips && lineItem.HasReturns //Not ok due to both ships/returns in a single line item
                    || lineItem.IsHardGoodsLineItem || lineItem.IsServiceItemLineItem || lineItem.IsBulkTankLineItem || lineItem.IsOrderChargeLineItem) //Not supported
                {
                    return false;
                }

                if (lineItem.HasShips)
                    shipsOnly = true;

                if (lineItem.HasReturns)
                    returnsOnly = true;

                if (shipsOnly && returnsOnly)
                    return false;
            }

            return true;
        }

        public override bool IsManualOrderEntrySupported => false;

        /// <summary>
        /// A true UseSimpleScanAssetsScreen selects the simple screen; false or a null config
        /// selects the regular one.
        /// </summary>
        public override MobileViews ScanAssetsView =>
            genericConfig?.UseSimpleScanAssetsScreen ?? false 
            ? MobileViews.SimpleScanAssets 
            : MobileViews.ScanAssets;

        public override SimpleScanAssetsOptions SimpleScanAssetsOptions => SimpleScanAssetsOptions.From(genericConfig);
    }

    public class SimpleSortContainerForDeliveryAction : PersistedAction, IEnterAssetsAction, IEnterContainerAction
    {
        /// <summary>
        /// Holds the last non-empty asset set given to HandleTransferredAssets and stays null until
        /// one arrives.
        /// </summary>
        private IEnumerable<AssetEntry> transferredAssets;
        private readonly ContainersService containersService;
        private readonly DeviceConfig deviceConfig;

        public SimpleSortContainerForDeliveryAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
            : base(action, config, state, geolocationService)
        {
            containersService = IoC.Resolve<ContainersService>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

            GenericConfig = action.GenericConfig;
        }

        /// <summary>
        /// Keeps track of the entered assets as new scans are added.
        /// When navigating back from a new sort to the container, can be used
        /// to detect new barcodes.
        /// </summary>
        public IEnumerable<AssetEntry> TransferredAssets => transferredAssets;

        public override void HandleTransferredAssets(IEnumerable<AssetEntry> assets)
        {
            // An empty set leaves the earlier value in place instead of erasing it.
            if (assets.HasItems())
                transferredAssets = assets;
        }

        /// <summary>
        /// Adds a single Restart entry; its handler receives the adapter and controller when the
        /// entry is selected.
        /// </summary>
        public IEnumerable<(string, Func<IActionAdapter, EnterAssetsComponentController, Task>)> AdditionalMenuItems => 
            new List<(string Text, Func<IActionAdapter, EnterAssetsComponentController, Task> OnSelected)>
            {
                (LocalizableStrings.MenuRestart, RestartContainer)
            };

        public bool CanContinueFromEnterAssets => HasEnteredItems;

        /// <summary>
        /// Built anew on each read. The row shows the container's tag. Scans use local lookup for
        /// hard goods and active product codes, and containers are not counted as assets. Key-in is
        /// barcode-only and is disabled unless SortContainerAllowKeyedInTrackNums is set.
        /// </summary>
        public EnterAssetsOptions EnterAssetsOptions => new EnterAssetsOptions
        {
            Rows = new[] {
                new IconValueRow
                {
                    Icon = ValueRowIcon.Container,
                    Value = action => (action as SimpleSortContainerForDeliveryAction).Container.TagValueOrDefault()
                },
            },
            ScanOptions = new AssetsEntryOptions
            {
                ProductSearchType = ProductSearchTypes.HardGoods | ProductSearchTypes.ActiveProductCodes,
                LookupType = LookupTypes.Local,
                ExcludeContainersWhenCountingAssets = true,
                PreferredKeyInMode = KeyInMode.BarcodeOnly,
                DisableKeyIn = !deviceConfig.SortContainerAllowKeyedInTrackNums,
                SimpleScanAssetsOptions = SimpleScanAssetsOptions.From(GenericConfig)
            },
            ScanAssetsView = GenericConfig?.UseSimpleScanAssetsScreen ?? false ? MobileViews.SimpleScanAssets : MobileViews.ScanAssets
        };

        public GenericConfig GenericConfig { get; }

        private async Task RestartContainer(IActionAdapter adapter, EnterAssetsComponentController controller)
        {
            // Nothing is cleared unless the user confirms; answering No keeps all scans. Assets,
            // not-scanned assets and hard goods are all cleared before Refresh, so the screen
            // redraws from the emptied state.
            if (await adapter.ConfirmAsync(
                LocalizableStrings.ConfirmRestartSortTitle,
                LocalizableStrings.ConfirmRestartSortMessage,
                LocalizableStrings.Yes,
                LocalizableStrings.No))
            {
                ClearAssets();
                ClearNotScannedAssets();
                ClearHardGoods();
                controller.Refresh();
            }
        }

        public ContainerEntry Container
        {
            // Stored under the shared ActionDataType.Container key, not a key private to this
            // class.
            get => this.GetActionData<ContainerEntry>(ActionDataType.Container);
            set => this.SetActionData(ActionDataType.Container, value);
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            await containersService.CreateSimpleSortContainerForDeliveryRecord(this);
        }
    }
}
