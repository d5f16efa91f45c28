using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// Loading of a branch transfer order: the grid shows the order's lines as the server holds
    /// them, assets are scanned or keyed in, and the lines are fetched again after every change.
    /// Subclasses decide how entries, edits and reviews reach the server.
    /// </summary>
    public abstract class BaseBranchTransferEnterAssetsController<TAction, T> : BaseActionController<IBranchTransferEnterAssetsAdapter, TAction, T>
        where TAction : BaseBranchTransferAction
        where T : BaseBranchTransferEnterAssetsController<TAction, T>
    {
        private readonly INavigationProvider navigationProvider;
        private readonly AssetEntryValidator assetEntryValidator;
        private readonly AssetAlertDisplayService assetAlertDisplayService;
        private AssetEntryService assetEntryService;

        protected BaseBranchTransferEnterAssetsController(IBranchTransferEnterAssetsAdapter adapter) : base(adapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            assetEntryValidator = IoC.Resolve<AssetEntryValidator>();
            assetAlertDisplayService = IoC.Resolve<AssetAlertDisplayService>();
        }

        /// <summary>
        /// The order's lines as last fetched; null until they could be fetched.
        /// </summary>
        protected List<LoadLineItem> LineItems { get; private set; }

        protected abstract AssetsEntryOptions ScanOptions { get; }

        /// <summary>
        /// Whether the lines may be edited and hard good lines swiped to complete.
        /// </summary>
        protected abstract bool CanEdit { get; }

        protected abstract string SwipeItemText { get; }

        /// <summary>
        /// The items on the order, handed to the entry screens as already entered.
        /// </summary>
        protected abstract List<IEnteredItem> GetEnteredItems();

        protected abstract Task OnLineItemSelected(LoadLineItem item);

        protected abstract Task OnAddLineItem();

        protected abstract Task ReviewLineItems();

        protected abstract void AddAssetsToAction(List<ItemEntryResult> results);

        protected abstract Task OnSetHardGoodCompleted(HardGoodEntry hardGood, LoadLineItem lineItem);

        protected virtual bool HasAtLeastOneItemEntered => GetEnteredItems().Any();

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            Adapter.AcceptRfidScans = RfidScanAcceptance.MultipleScan;

            await base.InitializeAsync();

            assetEntryService = new AssetEntryService(Adapter, ScanOptions);

            Adapter.Scan = () => GetAssetsUsing(MobileViews.ScanAssets);
            Adapter.KeyIn = () => GetAssetsUsing(MobileViews.ManualAssetEntry);
            Adapter.AddLineItem = OnAddLineItem;
            Adapter.ReviewLineItems = ReviewLineItems;
            Adapter.LastAddedAssetIdentifier = null;
            Adapter.ShowBottomActionBar = CanEdit;

            Adapter.LoadItemsGridComponent.LineItemSelected = OnLineItemSelected;
            Adapter.LoadItemsGridComponent.SetHardGoodsCompleted = SetHardGoodsCompleted;
            Adapter.LoadItemsGridComponent.EditEnabled = CanEdit;
            Adapter.LoadItemsGridComponent.SwipeEnabled = CanEdit;
            Adapter.LoadItemsGridComponent.SwipeItemText = SwipeItemText;
            Adapter.LoadItemsGridComponent.CanSwipeToComplete = IsHardGoodLineItemWithNoItems;

            await LoadOrderItems();
        }

        protected override async Task OnNetworkConnected()
        {
            await base.OnNetworkConnected();

            // Lines that could not be fetched while offline are fetched once the network is back.
            if (LineItems == null && Action != null)
            {
                await LoadOrderItems();
            }

            Validate();
        }

        protected override async Task OnNetworkDisconnected()
        {
            await base.OnNetworkDisconnected();

            Validate();
        }

        /// <summary>
        /// Fetches the order's lines from the server and shows them with their totals.
        /// </summary>
        protected async Task LoadOrderItems()
        {
            if (DeviceIsOffline(connectionRequired: false))
            {
                Validate();
                return;
            }

            var lineItems = await Action.GetOrderItems(Adapter);

            // A failed fetch keeps the lines shown before.
            if (lineItems != null)
            {
                LineItems = lineItems;
                Action.HasNonMatchingLines = (await Action.GetNonMatchingLines(Adapter, LineItems)).HasItems();

                var actualTotal = LineItems.Sum(li => li.ActualQuantity);
                Adapter.LoadItemsGridComponent.LineItems = LineItems;
                Adapter.LoadItemsGridComponent.ActualTotal = actualTotal;
                Adapter.LoadItemsGridComponent.OrderedTotal = LineItems.Sum(li => li.OrderedQuantity);

                if (Action is IHasLastKnownItemCount)
                {
                    Action.SetActionData(ActionDataType.LastKnownItemCount, (decimal?)actualTotal);
                }
            }

            Validate();
        }

        /// <summary>
        /// True while offline; when the step needs the connection the user is told so.
        /// </summary>
        protected bool DeviceIsOffline(bool connectionRequired)
        {
            if (!IsOffline())
            {
                return false;
            }

            if (connectionRequired)
            {
                Adapter.ShowToast(LocalizableStrings.NetworkOffline);
            }

            return true;
        }

        /// <summary>
        /// Only hard good lines with nothing loaded and no lot number needed can be swiped to
        /// complete.
        /// </summary>
        protected bool IsHardGoodLineItemWithNoItems(LoadLineItem lineItem)
        {
            return lineItem != null && lineItem.IsHardGoodsLineItem
                && lineItem.ActualQuantity == decimal.Zero && !lineItem.HardGoodProductCode.IsLotNumberRequiredDuringPick;
        }

        /// <summary>
        /// A swipe loads exactly the ordered quantity of the hard good.
        /// </summary>
        private async Task SetHardGoodsCompleted(LoadLineItem lineItem)
        {
            if (DeviceIsOffline(connectionRequired: true))
            {
                return;
            }

            var hardGood = new HardGoodEntry
            {
                HardGoodProductCode = lineItem.HardGoodProductCode,
                Quantity = lineItem.OrderedQuantity
            };

            await Adapter.ShowProgressIndicatorFor(() => OnSetHardGoodCompleted(hardGood, lineItem));
            await LoadOrderItems();
        }

        private async Task GetAssetsUsing(MobileViews inputView)
        {
            if (DeviceIsOffline(connectionRequired: true))
            {
                return;
            }

            var enteredItems = LineItems == null ? new List<IEnteredItem>() : GetEnteredItems();
            var results = await navigationProvider.ShowModalAsync<List<ItemEntryResult>>(Adapter, inputView, ScanOptions, enteredItems);

            // A cancelled entry screen gives null and changes nothing.
            if (results == null)
            {
                return;
            }

            var entered = results.Where(r => r.Asset != null).ToList();
            AddAssetsToAction(entered);
            Adapter.LastAddedAssetIdentifier = entered.LastOrDefault()?.Asset.DisplayNameWithProductCode;
            SaveCrashRecovery();

            await LoadOrderItems();
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            // Cleared first so a refused scan does not keep showing the asset added before.
            Adapter.LastAddedAssetIdentifier = null;

            if (DeviceIsOffline(connectionRequired: true))
            {
                NotifyUser(false);
                return;
            }

            var assetEntry = assetEntryValidator.ValidateHardwareScan(value, null, NotifyUser, s => Adapter.ShowToast(s));
            if (assetEntry == null)
            {
                return;
            }

            var result = await assetEntryService.ResolveAsset(Action, assetEntry.Tag, assetEntry.SerialNumber,
                fetchContainerChildren: ScanOptions.FetchContainerChildren);

            if (result.HasError)
            {
                Adapter.ShowToast(result.ErrorMessage);

                if (result.HasNotNotified)
                {
                    NotifyUser(false);
                }

                return;
            }

            if (!ShouldSkipAssetAlerts(tagType))
            {
                await assetAlertDisplayService.ProcessAlerts(Adapter, result);
            }

            AddAssetsToAction([result]);
            Adapter.LastAddedAssetIdentifier = result.Asset?.DisplayNameWithProductCode;
            SaveCrashRecovery();

            await LoadOrderItems();
        }

        /// <summary>
        /// Continuing needs the lines, at least one item loaded and the network.
        /// </summary>
        private void Validate()
        {
            Adapter.CanContinue = LineItems != null && HasAtLeastOneItemEntered && IsOnline();
        }
    }
}
