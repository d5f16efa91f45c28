/*
 * Shows the items already on a branch transfer send order and lets the user delete them.
 * GetBranchTransferToSendOrderDetails fetches the items, which are mapped into one list of assets,
 * not-scanned assets and hard goods. Deletion makes one server call per item: not-scanned and
 * hard-good quantities are set to zero, and scanned assets are removed by tag. Two flags make a
 * reconnect reload the list only after initialization has finished and only while no load has yet
 * succeeded.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using Color = System.Drawing.Color;
using TelviNix.Mobile.Localization;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    public class BranchTransferSendReviewItemsController : BaseReviewItemsController
    {
        private readonly BranchTransferReviewItemsOptions options;
        private readonly OrdersService ordersService;

        /// <summary>
        /// Set only after a valid response, so a failed load is retried on the next reconnect.
        /// </summary>
        private bool hasLoadedData;
        /// <summary>
        /// Stops OnNetworkConnected from loading before InitializeAsync has finished.
        /// </summary>
        private bool initialized;

        public BranchTransferSendReviewItemsController(IReviewItemsAdapter adapter, BranchTransferReviewItemsOptions options) : base(adapter)
        {
            ordersService = IoC.Resolve<OrdersService>();
            this.options = options;
        }

        public static void Create(IReviewItemsAdapter adapter, BranchTransferReviewItemsOptions options)
        {
            // The new instance is not kept by this method.
            _ = new BranchTransferSendReviewItemsController(adapter, options);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.EnteredItemFormatter = new EnteredItemFormatter { AdditionalDataColor = Color.DarkGreen };

            initialized = true;
        }

        protected override async Task OnNetworkConnected()
        {
            await base.OnNetworkConnected();

            if (!initialized)
                return;

            if (!hasLoadedData)
            {
                await UpdateItems();
            }
        }

        protected override async Task UpdateItems()
        {
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                var response = await ordersService.GetBranchTransferToSendOrderDetails(options.OrderNumber);

                if (response.IsInvalid)
                {
                    // On failure the shown list and hasLoadedData are left as they were.
                    Adapter.ShowToast(LocalizableStrings.UnableToRetrieveOrderDetails);

                    return;
                }

                hasLoadedData = true;
                Adapter.EnteredItems = MapEnteredItemsFrom(response.Data);
            });
        }

        /// <summary>
        /// Concatenates assets, then not-scanned assets, then hard goods. Null details or any null
        /// collection add nothing, so the result may be empty but is never null.
        /// </summary>
        private List<IEnteredItem> MapEnteredItemsFrom(BranchTransferOrderDetails orderDetails)
        {
            var enteredItems = new List<IEnteredItem>();

            enteredItems.AddRange(orderDetails?.Assets?.Select(OrderDetailsAsset.From) 
                                  ?? Enumerable.Empty<OrderDetailsAsset>());

            enteredItems.AddRange(orderDetails?.NotScannedAssets?.Select(OrderDetailsNotScannedAsset.From) 
                                  ?? Enumerable.Empty<OrderDetailsNotScannedAsset>());

            enteredItems.AddRange(orderDetails?.HardGoods?.Select(OrderDetailsHardGood.From) 
                                  ?? Enumerable.Empty<OrderDetailsHardGood>());

            return enteredItems;
        }

        protected override void Done()
        {
            Adapter.SuccessAndDismiss(true);
        }

        protected override async Task DeleteSelectedItems(List<IEnteredItem> selectedItems)
        {
            // For an empty selection or while offline, nothing is sent and only a toast is shown.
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
                foreach (var nsAsset in selectedItems.OfType<OrderDetailsNotScannedAsset>())
                {
                    // A not-scanned product is removed by sending a total of zero, with each of
                    // its lots also set to zero.
                    var response = await ordersService.AddNotScannedAssetToBranchTransferLoad(options.OrderNumber, 
                        nsAsset.ProductCodeId, 0, nsAsset.LotNumbers?.Select(ns => new LotNumberWithQuantity { LotNumber = ns.LotNumber, Quantity = 0 }).ToList());

                    if (response.IsInvalid)
                    {
                        Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToRemoveX0NsAssets.FormatUsing(nsAsset.DisplayName)));
                    }
                }

                foreach (var hardGood in selectedItems.OfType<OrderDetailsHardGood>())
                {
                    // Hard goods are cleared the same way, with decimal lot quantities of zero.
                    var response = await ordersService.AddHardGoodToBranchTransferLoad(options.OrderNumber, 
                        hardGood.HardGoodProductCodeId, 0, hardGood.LotNumbers?.Select(hg => new LotNumberWithDecimalQuantity { LotNumber = hg.LotNumber, Quantity = 0 }).ToList());

                    if (response.IsInvalid)
                    {
                        Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToRemoveX0HardGoods.FormatUsing(hardGood.DisplayName)));
                    }
                }

                foreach (var asset in selectedItems.OfType<OrderDetailsAsset>())
                {
                    // Scanned assets are removed by tag. A failure on any item shows a toast
                    // naming that item and the loops continue, so a deletion can be partial.
                    var response = await ordersService.RemoveAssetFromBranchTransferLoad(options.OrderNumber, asset.Tag);

                    if (response.IsInvalid)
                    {
                        Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToRemoveAssetX0.FormatUsing(asset.DisplayName)));
                    }
                }
            });
        }
    }
}
