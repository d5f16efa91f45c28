/*
 * Collects order items for a modal entry screen and lets the user edit the most recently touched
 * one. A new asset starts with the unidentified product code; LookupAndAdd resolves its code
 * through the lookup service and hands it to Add. Add turns it into an item with a quantity of
 * one, merges it into EnteredItems and remembers it as lastItem. InitializeAsync hands
 * EditQuantity to the adapter, which opens the quantity workflow for lastItem and rewrites
 * EnteredItems from the result. After a successful add or edit, the subclass's UpdateScreen runs
 * and the list is passed to SaveCrashRecovery.
 */
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public abstract class CreateOrderEntryController<TAdapter, T> : BaseModalController<TAdapter, CreateOrderEntryController<TAdapter, T>>
        where TAdapter : class, TelviNix.Mobile.UI.Adapters.ICreateOrderEntryAdapter
        where T : CreateOrderEntryController<TAdapter, T>
    {
        private readonly INavigationProvider navigationProvider;
        private readonly LookupProductCodeByAssetService lookupProductCodeByAssetService;

        /// <summary>
        /// Item that the details text and quantity editing refer to; null after a failed lookup or
        /// a product removal.
        /// </summary>
        private OrderItem lastItem;

        protected CreateOrderEntryController(TAdapter adapter, List<OrderItem> existingItems, CreateOrderEntryOptions options) : base(adapter)
        {
            this.navigationProvider = IoC.Resolve<INavigationProvider>();
            this.lookupProductCodeByAssetService = IoC.Resolve<LookupProductCodeByAssetService>();

            // A null list becomes an empty one, so Add and EditQuantity always have a list. A
            // given list is kept as the same instance until EditQuantity assigns a new list.
            this.EnteredItems = existingItems ?? new List<OrderItem>();
            this.Options = options;
        }

        protected List<OrderItem> EnteredItems { get; private set; }

        protected CreateOrderEntryOptions Options { get; }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // The adapter receives the method as a delegate, so the edit workflow starts from the
            // screen's side.
            this.Adapter.EditQuantity = this.EditQuantity;
            this.Adapter.ErrorMessage = null;
            this.Adapter.ShowReturns = this.Options.ShowReturns;
        }

        /// <summary>
        /// The product code stays the unidentified placeholder until a lookup resolves it. IsShip
        /// is true only for Ship mode, so Return gives false.
        /// </summary>
        protected AssetEntry CreateNewAsset(Tag tag, string serialNumber, ShipReturnMode entryMode)
        {
            return new AssetEntry
            {
                Tag = tag,
                SerialNumber = serialNumber,
                EnteredAt = DateTime.UtcNow,
                IsShip = entryMode == ShipReturnMode.Ship,
                ProductCode = DeliveryListController.UnidentifiedProductCode,
            };
        }

        protected async Task LookupAndAdd(AssetEntry asset, ShipReturnMode entryMode)
        {
            // Lookup errors reach the user through ErrorMessageAction, which writes the adapter's
            // ErrorMessage. A null result goes on to Add, which treats it as a failed lookup.
            var productCode = await this.lookupProductCodeByAssetService.Lookup(new ProductCodeLookupOptions
            {
                Asset = asset,
                EntryMode = entryMode,
                Adapter = this.Adapter,
                ErrorMessageAction = m => this.Adapter.ErrorMessage = m,
            });

            this.Add(productCode, entryMode);
        }

        protected void Add(ProductCode productCode, ShipReturnMode entryMode)
        {
            // With no product code the screen is refreshed with no last item, and nothing is saved
            // for crash recovery.
            if (productCode == null)
            {
                this.lastItem = null;
                this.UpdateScreen();
                return;
            }

            // Copies id, name and description into a fresh ProductCode. The mode's column gets 1
            // and the other gets 0, so Return gives ShipQuantity 0 and ReturnQuantity 1.
            var orderItem = new OrderItem
            {
                Product = new Product(new ProductCode
                {
                    Id = productCode.Id,
                    Name = productCode.Name,
                    Description = productCode.Description,
                }),
                ShipQuantity = entryMode == ShipReturnMode.Ship
                    ? 1
                    : 0,
                ReturnQuantity = entryMode == ShipReturnMode.Return
                    ? 1
                    : 0,
            };

            this.lastItem = orderItem;
            // lastItem is set to the new item first. If AddOrMerge merges into an existing entry,
            // the callback points lastItem at the merged entry, so the details show the list's own
            // totals.
            this.EnteredItems.AddOrMerge(orderItem, mergedItem => this.lastItem = mergedItem);
            this.Adapter.LastAddedAssetEntryMode = entryMode;

            this.UpdateScreen();

            this.SaveCrashRecovery(this.EnteredItems);
        }

        private async Task EditQuantity()
        {
            var product = this.lastItem?.Product;
            // Without a last item or a product ItemId there is nothing to edit, so the method
            // returns silently.
            if (product?.ItemId == null)
            {
                return;
            }

            // When ShowReturns is set, both ship and return quantities can be edited; otherwise
            // only shipping.
            var dependency = this.Options.ShowReturns;
            var options = new ProductEntryOptions
            {
                ViewTitle = LocalizableStrings.AddByProductTitle,
                EntryMode = dependency ? AssetEntryMode.ShipAndReturn : AssetEntryMode.ShipOnly,
                SupportRemoveProduct = true,
                RemoveProductButtonTitle = LocalizableStrings.RemoveProductTitle,
                RemoveProductPrompt = LocalizableStrings.RemoveProductPrompt,
                ProductQuantities = this.EnteredItems.ToProductQuantities(),
                Product = product,
            };

            var result = await this.navigationProvider.StartSecondaryWorkflow<ProductEntryResult>(this.Adapter, SecondaryWorkflowType.ProductSelectQuantity, options);
            // A null result leaves the list, screen and recovery data untouched.
            if (result == null)
            {
                return;
            }

            if (result.IsProductRemovalRequested)
            {
                // Rebuilds the list without the removed product and clears the last item, so the
                // details text goes blank.
                this.EnteredItems = this.EnteredItems.ExceptProduct(result.ProductToRemove).ToList();
                this.lastItem = null;
            }
            else if (result.NotScannedEntryResult != null)
            {
                // Replace the items for the changed product. It could possibly have a diff quantity of records, as the count of each state could be any arbitrary amound along the fulfillment chain.
                // Since we don't know how many are shipped vs. verified for instance, it's expedient to simply completely replace the entry item for that product.
                var items = (result.NotScannedEntryResult.Assets ?? Enumerable.Empty<IProductCodeQuantity>()).Where(ns => ns.HasQuantity).GroupBy(ns => ns.ProductCode?.Id).Select(g =>
                    new OrderItem()
                    {
                        Product = new Product(g.First().ProductCode),
                        ShipQuantity = g.Shipped().Quantity(),
                        ReturnQuantity = g.Returned().Quantity()
                    }).ToList();
                // The new items come from the workflow's entries that have a quantity, grouped by
                // product id, one item per group. Their ids pick which existing entries get
                // replaced.
                var ids = items.Select(i => i.Product.ProductCode.Id).ToArray();
                // Entries without a product code are never matched, so they stay in the list.
                var replaceList = this.EnteredItems.Where(i => i.Product?.ProductCode != null && i.Product.ProductCode.Id.In(ids)).ToList();

                this.EnteredItems = this.EnteredItems.Except(replaceList).ToList();
                this.EnteredItems.AddOrMerge(items);

                // Pick the last of these updated items as the one to reflect 
                this.lastItem = items.LastOrDefault();
            }

            this.UpdateScreen();

            this.SaveCrashRecovery(this.EnteredItems);
        }

        /// <summary>
        /// Each subclass redraws its own view here; it is called after every add, failed lookup and
        /// completed edit.
        /// </summary>
        protected abstract void UpdateScreen();

        /// <summary>
        /// Builds three lines: the product display name, the quantities, and the tap-to-change
        /// prompt. The quantities show ship and return when ShowReturns is set, otherwise ship
        /// only.
        /// </summary>
        protected void SetLastAddedDetails()
        {
            if (this.lastItem?.Product == null)
            {
                this.Adapter.LastAddedDetails = null;
            }
            else
            {
                var shipInfo = this.Options.ShowReturns
                    ? LocalizableStrings.OrderItemDetailsShipReturnQuantities.FormatUsing(this.lastItem.ShipQuantity, this.lastItem.ReturnQuantity)
                    : LocalizableStrings.OrderItemDetailsShipQuantities.FormatUsing(this.lastItem.ShipQuantity);
                var details = this.lastItem.Product.DisplayName + "\n" +
                              shipInfo + "\n" +
                              LocalizableStrings.OrderItemDetailsTapToChange;
                this.Adapter.LastAddedDetails = details;
            }
        }
    }
}
