/*
 * Adds a line item to a delivery order. The user picks an owner flag and a product through an
 * embedded component controller, whose callbacks store the choices in workflow data and re-run
 * validation. The owner flag part is initialized first and given a default flag; the product
 * search options are then worked out from device configuration and the current delivery action
 * before the product part is initialized. On Next, the chosen product either merges into a
 * matching existing line or becomes a new line, is priced if needed, and is handed to the quantity
 * step as workflow options.
 */
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectOrderItemDetailsController : BaseSecondaryWorkflowController<ISelectOrderItemDetailsAdapter, SelectOrderItemDetailsController>
    {
        private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;
        private readonly DeviceConfig deviceConfig;
        private readonly IsNotBulkTankSpecification isNotBulkTankSpecification;
        private SelectOwnerFlagAndProductComponentController componentController;
        private readonly OrderLineItemPricingService pricingService;
        private readonly HolderDefaultAssetsFinder holderDefaultAssetsFinder;
        /// <summary>
        /// Holder default items found on the first search-option build; `??=` reuses them on later
        /// builds unless the finder returned null.
        /// </summary>
        private IEnumerable<Product> defaultProductCodes;

        public SelectOrderItemDetailsController(ISelectOrderItemDetailsAdapter adapter) : base(adapter)
        {
            orderItemOwnerFlagRepository = IoC.Resolve<OrderItemOwnerFlagRepository>();
            isNotBulkTankSpecification = IoC.Resolve<IsNotBulkTankSpecification>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            holderDefaultAssetsFinder = IoC.Resolve<HolderDefaultAssetsFinder>();
            pricingService = IoC.Resolve<OrderLineItemPricingService>();
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();

            Adapter.ViewTitle = LocalizableStrings.ViewTitleAddLineItem;

            var componentOptions = new SelectOwnerFlagAndProductCodeOptions
            {
                CollectOrderItemOwnerFlag = true,
                ProductSearchOptions = new SearchOptions()
            };

            componentController = new SelectOwnerFlagAndProductComponentController(
                Adapter.SelectOwnerFlagAndProductComponent,
                Adapter,
                componentOptions,
                ItemSelected,
                OwnerFlagSelected);

            // Owner flag row is built first so that the default flag's text can be shown on it
            // before the product list exists.
            await componentController.Initialize(InitializationModes.InitOwnerFlagComponent);
            OwnerFlag = orderItemOwnerFlagRepository.GetDefaultOwnerFlag();
            componentController.OwnerFlagDisplayText = OwnerFlag?.AccountingCode;

            // The same options object was passed to the component, so replacing its
            // ProductSearchOptions here is what the product list sees when it is built on the next
            // line.
            componentOptions.ProductSearchOptions = await GetProductSearchOptions();
            await componentController.Initialize(InitializationModes.InitProductCodeComponent);
        }

        /// <summary>
        /// Chooses which product kinds are searchable. Electronic guide numbers, or a limit of
        /// zero, restrict it to hard goods and service codes. Otherwise branch transfers or
        /// deliverable empty assets widen it to the All* sets, and any other case uses the Full*
        /// sets. Within the last two, hard goods are included only when enabled. Example: no guide
        /// numbers, limit 5, not a transfer, empties not allowed, hard goods on: FullProducts.
        /// </summary>
        private async Task<SearchOptions> GetProductSearchOptions()
        {
            DeliveryAction action = AppData.CurrentAction as DeliveryAction;

            SearchOptions searchOptions;

            if (deviceConfig.IsUsingElectronicGuideNumbers || deviceConfig.MaxNSUserCanEnterAtATime == 0)
            {
                searchOptions = SearchOptions.HardGoodsAndServiceProductCodesOnly(action.ActionId);
            }
            else
            {
                if (action.IsBranchTransfer || deviceConfig.AllowDeliveryOfEmptyAssets)
                {
                    searchOptions = deviceConfig.IsHardGoodsEnabled
                        ? SearchOptions.AllProducts(action.ActionId)
                        : SearchOptions.AllProductCodesAndServiceProductCodes(action.ActionId);
                }
                else
                {
                    searchOptions = deviceConfig.IsHardGoodsEnabled
                        ? SearchOptions.FullProducts(action.ActionId)
                        : SearchOptions.FullProductCodesAndServiceProductCodes(action.ActionId);
                }
            }

            if (deviceConfig.ShowUsedHolderProductCodesInDelivery is ShowUsedHolderProductCodesInDeliveryMode.ShowAllExceptEmpty or ShowUsedHolderProductCodesInDeliveryMode.ShowAll)
            {
                // excludeEmpty is true in ShowAllExceptEmpty mode, or whenever empty assets may not
                // be delivered.
                bool excludeEmpty = deviceConfig.ShowUsedHolderProductCodesInDelivery == ShowUsedHolderProductCodesInDeliveryMode.ShowAllExceptEmpty ||
                                 !deviceConfig.AllowDeliveryOfEmptyAssets;

                defaultProductCodes ??= await holderDefaultAssetsFinder.GetDefaultItems(action.Holder?.TId, Adapter, searchOptions.ProductSearchTypes, excludeEmpty);
                searchOptions.DefaultResults = defaultProductCodes;
            }

            return searchOptions;
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            await componentController.HardwareScanReceived(value, tagType);
        }

        /// <summary>
        /// Selections are kept in the workflow's data keyed by property name rather than in fields.
        /// </summary>
        private OrderItemOwnerFlag OwnerFlag
        {
            get => Workflow.GetData<OrderItemOwnerFlag>(nameof(OwnerFlag));
            set => Workflow.SetData(nameof(OwnerFlag), value);
        }

        private Product Product
        {
            get => Workflow.GetData<Product>(nameof(Product));
            set => Workflow.SetData(nameof(Product), value);
        }

        private string ScannedLotNumber
        {
            get => Workflow.GetData<string>(nameof(ScannedLotNumber));
            set => Workflow.SetData(nameof(ScannedLotNumber), value);
        }
        #region Event Handlers

        private void OwnerFlagSelected(OrderItemOwnerFlag ownerFlag)
        {
            OwnerFlag = ownerFlag;
            Validate();
        }

        private void ItemSelected(SearchItem item)
        {
            (Product product, string lotNumber) = item == null
                ? (null, string.Empty)
                : item.RawObjectAsProduct;
            // A rejected product leaves the earlier selection and lot number in place; only a
            // toast is shown.
            if (!IsSelectedProductAllowed(product))
            {
                return;
            }

            Product = product;
            ScannedLotNumber = lotNumber;
            Validate();
        }

        private bool IsSelectedProductAllowed(Product product)
        {
            // No product code means there is nothing for the bulk tank rule to check, so
            // hard-good, service or empty selections pass.
            if (product?.ProductCode == null)
            {
                return true;
            }

            var result = isNotBulkTankSpecification.IsSatisfiedBy(product.ProductCode);
            if (result.IsValid)
            {
                return true;
            }

            Adapter.ShowToast(result.ErrorMessage);
            return false;
        }

        #endregion
        
        /// <summary>
        /// Product-code and hard-good lines need an owner flag; service lines do not. Example: a
        /// product with only a ServiceProductCode and no flag chosen still enables Continue.
        /// </summary>
        private void Validate()
        {
            bool hasNonHardGoodProduct = Product?.ProductCode != null && Product.ProductCode.IsValid && OwnerFlag != null;
            bool hasHardGoodProduct = Product?.HardGoodProductCode != null && OwnerFlag != null;
            bool hasServiceProduct = Product?.ServiceProductCode != null;

            bool hasProduct = hasNonHardGoodProduct || hasHardGoodProduct || hasServiceProduct;

            Adapter.CanContinue = hasProduct;
        }

        /// <summary>
        /// Finds a line to merge into or builds a new one, prices it, and stores quantity-entry
        /// options for the next step under WorkflowOptionsKey.
        /// </summary>
        protected override Task BeforeNextAsync()
        {
            var handler = AppData.CurrentAction.CastAs<DeliveryAction>();

            // check to "merge" line
            // if we have an existing line that is for the same product AND has the same owner flag
            // we should combine it with this one INSTEAD of creating a new one.
            OrderLineItem lineItem = handler.GetSelectedOrderLineItems(GetLineItemsParameters.UnsortedWithoutCharges)
                .FirstOrDefault(li =>
                {
                    // assuming DoesNotRequireOwnerFlag is thinking of service lines, which will never have an owner flag, and that should precede ANYWAY.
                    bool ownerFlagEqual = DoesNotRequireOwnerFlag || li.OrderItemOwnerFlag?.Id == OwnerFlag?.Id;

                    // Only lines with LineNumber zero or below can be merged into, which includes
                    // lines created here with -1.
                    bool isNewLine = li.LineNumber > 0;

                    // A match on any one of the three code kinds is enough. Example: an existing
                    // line with LineNumber 0, the same owner flag Id and the same ProductCode Id
                    // is reused.
                    if (ownerFlagEqual && !isNewLine)
                    {
                        if (Product.ProductCode != null && li.ProductCode != null && li.ProductCode.Id == Product.ProductCode.Id)
                        {
                            return true;
                        }

                        if (Product.HardGoodProductCode != null && li.HardGoodProductCode != null && li.HardGoodProductCode.Id == Product.HardGoodProductCode.Id)
                        {
                            return true;
                        }
                        
                        if (Product.ServiceProductCode != null && li.ServiceProductCode != null && li.ServiceProductCode.Id == Product.ServiceProductCode.Id)
                        {
                            return true;
                        }
                    }

                    return false;
                });

            OrderLineItem lineItemToEdit = lineItem ?? new OrderLineItem
            {
                ProductCode = Product.ProductCode,
                HardGoodProductCode = Product.HardGoodProductCode,
                ServiceProductCode = Product.ServiceProductCode,
                OrderItemOwnerFlag = OwnerFlag,
                ScannedLotNumber = ScannedLotNumber,
                LineNumber = -1
            };

            Order order = handler.Order;
            // Pricing runs only when the order exists and says it needs pricing; a merged line is
            // repriced too.
            if (order?.IsPricingRequired == true)
            {
                pricingService.AssignPricesToLineItems(order, new List<OrderLineItem> { lineItemToEdit }, handler.LineItemPriceOverrides);
            }

            var edqOptions = DeliveryEnterQuantityOptions.From(lineItemToEdit, handler);
            // The quantity step is told whether it is editing an existing line or adding one.
            edqOptions.IsNewLine = lineItem == null;

            Workflow.SetData(Workflow.WorkflowOptionsKey, edqOptions);

            return Task.CompletedTask;
        }

        /// <summary>
        /// True for service products, which makes the merge ignore owner flags.
        /// </summary>
        private bool DoesNotRequireOwnerFlag
        {
            get { return Product.ServiceProductCode != null; }
        }
    }
}
