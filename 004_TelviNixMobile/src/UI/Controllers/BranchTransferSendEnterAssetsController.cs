/*
 * Runs the entry screen for sending a branch transfer. Tapping a line item or adding a product
 * opens a secondary workflow that returns quantities and lot numbers. Those results go straight to
 * the server load through OrdersService, and LoadOrderItems then refreshes the grid. Connectivity
 * is checked before each workflow and again after it returns, because the network can drop while
 * the workflow is open. The base class gets its entered items rebuilt from LineItems; nothing is
 * stored on the action.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Localization;
using AppData = TelviNix.Mobile.Infrastructure.AppData;
using SecondaryWorkflows = TelviNix.Mobile.Infrastructure.SecondaryWorkflows;

namespace TelviNix.Mobile.UI.Controllers
{
    public class BranchTransferSendEnterAssetsController : BaseBranchTransferEnterAssetsController<BranchTransferSendAction, BranchTransferSendEnterAssetsController>
    {
        private readonly INavigationProvider navigationProvider;
        private readonly IEventTracker eventTracker;
        private readonly OrdersService ordersService;
        private readonly DeviceConfig deviceConfig;

        public BranchTransferSendEnterAssetsController(IBranchTransferEnterAssetsAdapter adapter)
            : base(adapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            eventTracker = IoC.Resolve<IEventTracker>();
            ordersService = IoC.Resolve<OrdersService>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        /// <summary>
        /// Flattens every line item into entries. A hard-goods line yields one HardGoodEntry with
        /// ActualQuantity, even when that is zero. Any other line yields a NotScannedAssetEntry
        /// only when its non-serialized quantity is positive, followed by its scanned assets. For
        /// example, a line with NonSerializedAssetQuantity 3 and two assets gives three entries:
        /// one not-scanned entry of 3 and the two assets.
        /// </summary>
        protected override System.Collections.Generic.List<IEnteredItem> GetEnteredItems() => 
            LineItems.SelectMany<LoadLineItem, IEnteredItem>(li =>
            {
                var enteredItems = new System.Collections.Generic.List<IEnteredItem>();

                if (li.IsHardGoodsLineItem)
                {
                    enteredItems.Add(new HardGoodEntry
                    {
                        HardGoodProductCode = li.HardGoodProductCode,
                        Quantity = li.ActualQuantity
                    });
                }
                else
                {
                    if (li.NonSerializedAssetQuantity > 0)
                    {
                        enteredItems.Add(new NotScannedAssetEntry
                        {
                            ProductCode = li.ProductCode,
                            Quantity = li.NonSerializedAssetQuantity
                        });
                    }

                    enteredItems.AddRange(li.Assets);
                }

                return enteredItems;
            })
            .ToList();

        protected override bool CanEdit => true;

        protected override async Task InitializeAsync()
        {
            // Pause is set before the base initialization is awaited; the swipe rule below is set
            // only after it completes.
            Adapter.Pause = Pause;

            await base.InitializeAsync();

            // Swipe-to-complete is offered only for a line that IsHardGoodLineItemWithNoItems
            // accepts, and only while IsOnline returns true.
            Adapter.LoadItemsGridComponent.CanSwipeToComplete = (LoadLineItem lineItem) => IsHardGoodLineItemWithNoItems(lineItem) && IsOnline();
        }

        /// <summary>
        /// Builds a new options object on every read.
        /// </summary>
        protected override AssetsEntryOptions ScanOptions => new() {
            LookupType = LookupTypes.BranchTransferSend,
            PreferredKeyInMode = KeyInMode.BarcodeOnly
        };

        protected override async Task OnLineItemSelected(LoadLineItem item)
        {
            if (DeviceIsOffline(connectionRequired: true))
                return;

            // Totals the non-serialized quantity of the other lines that have the same product
            // code and hard-good code, and passes it as QuantityFromOtherLineItems. Ids that are
            // null on both sides count as a match. For example, two other lines of the product
            // holding 4 and 6 give 10. If LineItems is null, the whole expression is null.
            var otherAssetsTotalQuantity = LineItems?
                .Where(li => li != item && li.ProductCode?.Id == item.ProductCode?.Id && li.HardGoodProductCode?.Id == item.HardGoodProductCode?.Id)
                .Sum(li => li.NonSerializedTotalQuantity);
            
            var selectQuantityForLoadOptions = new SelectProductForLoadOptions
            {
                SelectedLineItems = new[] { item },
                QuantityFromOtherLineItems = otherAssetsTotalQuantity
            };

            var result = await navigationProvider.StartSecondaryWorkflow<ProductEntryResult>(Adapter, SecondaryWorkflows.SecondaryWorkflowType.SelectQuantityForLoad, selectQuantityForLoadOptions, item);

            // If the device went offline while the workflow was open, nothing is sent and a
            // network error is shown.
            if (DeviceIsOffline(connectionRequired: false))
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.NetworkRequiredForUserAction, LocalizableStrings.NetworkErrorTitle);
                return;
            }

            if (result?.NotScannedEntryResult?.Assets != null)
            {
                // Each lot quantity is cast to int for not-scanned assets, which drops any
                // fractional part, so 2.5 becomes 2.
                var lotData = result.LotNumberQuantities?.Select(l => new LotNumberWithQuantity { LotNumber = l.LotNumber, Quantity = (int)l.Quantity }).ToList();

                foreach (var nsAsset in result.NotScannedEntryResult.Assets)
                {
                    // UpdateLoad adds the quantities of the other matching lines, so the value
                    // sent is the product's total across the load rather than this line's share.
                    await UpdateLoad(nsAsset, LineItems.MatchingAssetLineItems(item), lotData);
                }
            }
            if (result?.HardGoodEntry != null)
            {
                await UpdateLoad(result.HardGoodEntry, LineItems.MatchingHardGoodLineItems(item), result.LotNumberQuantities);
            }

            // Reloads whether or not the workflow returned anything and whether or not a call
            // failed.
            await LoadOrderItems();
        }

        /// <summary>
        /// Sends a product's total not-scanned quantity: the entry's quantity plus each other
        /// line's NonSerializedAssetQuantity. For example, an entry of 5 with other lines holding 2
        /// and 3 sends 10. A failure only shows a toast, preferring the server's message; nothing
        /// is thrown or retried.
        /// </summary>
        private async Task UpdateLoad(NotScannedAssetEntry nsAsset, System.Collections.Generic.IEnumerable<LoadLineItem> otherLineItems, System.Collections.Generic.List<LotNumberWithQuantity> lotNumbers)
        {
            var quantity = nsAsset.Quantity + otherLineItems.Sum(li => li.NonSerializedAssetQuantity);

            var response = await ordersService.AddNotScannedAssetToBranchTransferLoad(Action.Order?.OrderNumber, nsAsset.ProductCode.Id, quantity, lotNumbers);

            if (response.IsInvalid)
            {
                Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToAddNotScanneds));
            }
        }

        /// <summary>
        /// Works like the method above but for hard goods: it sums ActualQuantity and passes the
        /// lot list unchanged, null included.
        /// </summary>
        private async Task UpdateLoad(HardGoodEntry hardGood, System.Collections.Generic.IEnumerable<LoadLineItem> otherLineItems, System.Collections.Generic.List<LotNumberWithDecimalQuantity> lotNumbers)
        {
            var quantity = hardGood.Quantity + otherLineItems.Sum(li => li.ActualQuantity);

            var response = await ordersService.AddHardGoodToBranchTransferLoad(Action.Order?.OrderNumber, hardGood.HardGoodProductCodeId, quantity, lotNumbers);

            if (response.IsInvalid)
            {
                Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToAddHardGoods));
            }
        }

        protected override async Task OnAddLineItem()
        {
            if (DeviceIsOffline(connectionRequired: true))
                return;

            var productEntryResult = await navigationProvider.StartSecondaryWorkflow<ProductEntryResult>(Adapter, SecondaryWorkflows.SecondaryWorkflowType.SelectProductAndQuantityForLoad, new SelectProductForLoadOptions
            {
                ExistingLineItems = LineItems,
                SearchOptions = deviceConfig.IsHardGoodsEnabled ? SearchOptions.AllProductCodesAndHardGoods(AppData.CurrentAction?.ActionId) : SearchOptions.AllProductCodes(AppData.CurrentAction?.ActionId)
            });

            if (DeviceIsOffline(connectionRequired: false))
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.NetworkRequiredForUserAction, LocalizableStrings.NetworkErrorTitle);
                return;
            }

            if (productEntryResult?.NotScannedEntryResult != null && productEntryResult.NotScannedEntryResult.Assets.HasItems())
            {
                await Adapter.ShowProgressIndicatorFor(async () =>
                {
                    var lotData = productEntryResult.LotNumberQuantities?.Select(l => new LotNumberWithQuantity {
                        LotNumber = l.LotNumber,  Quantity = (int)l.Quantity
                    }).ToList();

                    foreach (var nsAssetEntry in productEntryResult.NotScannedEntryResult.Assets)
                    {
                        // No other lines are summed here, so the quantity sent is exactly what was
                        // entered.
                        await UpdateLoad(nsAssetEntry, System.Linq.Enumerable.Empty<LoadLineItem>(), lotData);
                    }
                }, message: LocalizableStrings.AddingNotScannedAssetsProgressIndicatorMessage);

            }
            if (productEntryResult?.HardGoodEntry != null)
            {
                await Adapter.ShowProgressIndicatorFor(async () =>
                {
                    await UpdateLoad(productEntryResult.HardGoodEntry, System.Linq.Enumerable.Empty<LoadLineItem>(), productEntryResult.LotNumberQuantities);
                }, message: LocalizableStrings.AddingHardGoodsProgressIndicatorMessage);
            }

            await LoadOrderItems();
        }

        protected override async Task ReviewLineItems()
        {
            if (DeviceIsOffline(connectionRequired: true))
                return;

            // Reloads afterwards because the review screen can change the load.
            await navigationProvider.ShowModalAsync(Adapter, MobileViews.BranchTransferSendReviewItems, new BranchTransferReviewItemsOptions { OrderNumber = Action.Order.OrderNumber });

            await LoadOrderItems();
        }

        /// <summary>
        /// Entries are not kept on the action; UpdateLoad writes them to the server load instead.
        /// </summary>
        protected override void AddAssetsToAction(System.Collections.Generic.List<ItemEntryResult> results) { }

        protected override async Task OnSetHardGoodCompleted(HardGoodEntry hardGood, LoadLineItem lineItem)
        {
            // Sends this line's quantity plus that of other hard-good lines with the same code
            // (this line is excluded by Equals), with no lot numbers.
            await UpdateLoad(hardGood, LineItems.Where(li => li.IsHardGoodsLineItem && !li.Equals(lineItem) && li.HardGoodProductCode.Id == lineItem.HardGoodProductCode.Id), null);
        }

        /// <summary>
        /// False when LineItems is null or no line has an ActualQuantity above zero.
        /// </summary>
        protected override bool HasAtLeastOneItemEntered => LineItems?.Any(li => li.ActualQuantity > 0) == true;
        
        protected override string SwipeItemText => LocalizableStrings.SendX01HardGoods;

        private void Pause()
        {
            // Records the pause before cancelling the action.
            eventTracker.TrackEvent("Pause Branch Transfer Send");

            WorkflowNavigation.CancelAction(Adapter);
        }
    }
}
