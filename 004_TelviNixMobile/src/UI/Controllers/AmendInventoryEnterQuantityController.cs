/*
 * Handles the workflow step where the user amends the quantity of one product on the truck-load
 * inventory. The constructor takes the current TruckLoadInventoryAction and the Product from the
 * workflow options. It totals the matching line items and loads either a hard-good or a regular
 * product code. InitializeAsync publishes that code to the workflow data and wires the quantity
 * and reason inputs, which re-run Validate on each change. GetResult leaves the action untouched
 * when the quantity is unchanged; otherwise it inserts an amend line item into the action and
 * records the reason and end time.
 */
namespace TelviNix.Mobile.UI.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using TelviNix.Mobile.Core.Processors;
    using TelviNix.Mobile.Data.Repositories.Live;
    using TelviNix.Mobile.Extensions;
    using TelviNix.Mobile.Infrastructure;
    using TelviNix.Mobile.Localization;
    using TelviNix.Mobile.Models;
    using TelviNix.Mobile.UI.Actions;
    using TelviNix.Mobile.UI.Adapters;
    using TelviNix.Mobile.UI.Controllers.Models;
    using TelviNix.Mobile.UI.Controllers.Services;

    public class AmendInventoryEnterQuantityController : BaseSecondaryWorkflowController<IAmendInventoryEnterQuantityAdapter, AmendInventoryEnterQuantityController>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly HardGoodProductCode hardGoodProductCode;
        private readonly Input<string> quantityOnTruckInput;
        /// <summary>
        /// This is the same list object as action.LineItems, so adding to it changes the action
        /// directly.
        /// </summary>
        private readonly List<TruckLoadInventoryLineItem> lineItems;
        private readonly ProductCode productCode;
        private readonly TruckLoadInventoryAction action;
        private readonly TruckLoadInventoryLineItemProcessor inventoryItemProcessor;
        /// <summary>
        /// The loaded total, used to detect whether the user actually changed the quantity.
        /// </summary>
        private readonly decimal originalQuantityOnTruck;
        /// <summary>
        /// Decimal places allowed: the configured hard-good precision, or 0 so that regular
        /// products take whole numbers only.
        /// </summary>
        private readonly int maxPrecision;
        private readonly string formatString;
        private bool isHardGood;
        private decimal quantityOnTruck;
        private int productCodeId;
        private string amendReason;
        private string productCodeDescription;
        private string productCodeName;

        public AmendInventoryEnterQuantityController(IAmendInventoryEnterQuantityAdapter adapter) : base(adapter)
        {
            this.action = AppData.CurrentAction as TruckLoadInventoryAction;
            this.lineItems = this.action.LineItems;
            this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

            // This call must come first, because it sets isHardGood, productCodeId and
            // quantityOnTruck, which the lines below depend on.
            this.InitializeLineItemDetails(this.Workflow.GetData<Product>(Workflow.WorkflowOptionsKey));

            this.inventoryItemProcessor = new TruckLoadInventoryLineItemProcessor();

            this.maxPrecision = this.isHardGood ? this.deviceConfig.MaxHardGoodQuantityPrecision : 0;
            this.originalQuantityOnTruck = this.quantityOnTruck;

            if (this.isHardGood)
            {
                var hardGoodProductCodeRepository = IoC.Resolve<HardGoodProductCodeRepository>();
                this.hardGoodProductCode = hardGoodProductCodeRepository.Get(this.productCodeId);
                // For example, a precision of 2 gives "N2", which shows 6.5 as "6.50" in an en-US
                // culture.
                this.formatString = "N" + this.deviceConfig.MaxHardGoodQuantityPrecision;
            }
            else
            {
                var productCodeRepository = IoC.Resolve<ProductCodeRepository>();
                this.productCode = productCodeRepository.Get(this.productCodeId);
                this.formatString = "N0";
            }

            // The field shows the loaded total, formatted the same way as the setter below so that
            // edits and steps display alike.
            this.quantityOnTruckInput = new Input<string>(
                initialValue: this.quantityOnTruck.ToString(this.formatString, CultureInfo.CurrentCulture.NumberFormat).Normalize(),
                afterValueChanged: s => this.Adapter.CanContinue = this.Validate());
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            // Start of the amend session; GetResult sets AmendEndDate only when a change is
            // actually saved.
            this.action.AmendStartDate = DateTime.UtcNow;

            if (this.isHardGood)
            {
                // Exactly one of the two workflow keys holds a code; the other is set to null.
                this.Workflow.SetData("NsProductCode", null);
                this.Workflow.SetData("HardGoodProductCode", this.hardGoodProductCode);
            }
            else
            {
                this.Workflow.SetData("NsProductCode", this.productCode);
                this.Workflow.SetData("HardGoodProductCode", null);
            }

            this.Adapter.AmendReason = new Input<string>(
                initialValue: this.amendReason,
                afterValueChanged: amendReason =>
                {
                    this.amendReason = amendReason;
                    this.Adapter.CanContinue = this.Validate();
                });

            this.Adapter.AmendReasonRequired = this.deviceConfig.AmendReasonRequired;

            this.Adapter.CanContinue = this.Validate();
            // Both buttons assign through the QuantityOnTruck setter, which reformats the field
            // and refreshes the next button.
            this.Adapter.DecrementQuantity = () => this.QuantityOnTruck = Counter.DecrementQuantity(this.QuantityOnTruck, 0, int.MaxValue, 1);
            this.Adapter.IncrementQuantity = () => this.QuantityOnTruck = Counter.IncrementQuantity(this.QuantityOnTruck, int.MaxValue, 1);
            this.Adapter.ItemDescription = this.productCodeDescription;
            this.Adapter.ProductCodeName = this.productCodeName;
            this.Adapter.QuantityOnTruck = this.quantityOnTruckInput;
            this.Adapter.UpdateRightNavigationBarButton(this.GetNextLabel(), this.Workflow.IsLastView(this.Workflow.CurrentView));
            this.Adapter.ViewTitle = this.isHardGood ? LocalizableStrings.AmendHardGoodsTitle : LocalizableStrings.AmendNotScannedTitle;
        }

        protected override object GetResult()
        {
            this.Adapter.DismissKeyboard();

            // The result is built before the change check, so GetNotScannedResult stamps EnteredAt
            // even when nothing is saved.
            var productEntryResult = new ProductEntryResult
            {
                NotScannedEntryResult = this.GetNotScannedResult(),
                HardGoodEntry = this.GetHardGoodResult()
            };

            // An unchanged quantity returns false and leaves the action's line items, reason and
            // end date as they were.
            if (this.originalQuantityOnTruck == this.QuantityOnTruck)
            {
                return false;
            }

            var amendLineItem = this.inventoryItemProcessor.MapProductEntryResultToAmendLineItem(productEntryResult);
            // The action gets back a new line-item list from the processor, which has the amend
            // item inserted.
            this.action.LineItems = this.inventoryItemProcessor.InsertAmendItemForActionLineItems(this.action.LineItems, amendLineItem);
            this.action.AmendReason = this.amendReason;
            this.action.AmendEndDate = DateTime.UtcNow;

            return true;
        }

        protected override bool ValidateNext()
        {
            return this.Validate();
        }

        private HardGoodEntry GetHardGoodResult()
        {
            if (this.isHardGood)
            {
                return new HardGoodEntry
                {
                    HardGoodProductCode = this.hardGoodProductCode,
                    Quantity = this.QuantityOnTruck
                };
            }

            return null;
        }

        private NotScannedEntryResult GetNotScannedResult()
        {
            if (this.isHardGood)
            {
                return null;
            }

            var enteredAt = DateTime.UtcNow;
            var notScanned = new List<NotScannedAssetEntry>
            {
                new NotScannedAssetEntry
                {
                    ProductCode = this.productCode,
                    Quantity = (int)this.QuantityOnTruck,
                    EnteredAt = enteredAt
                }
            };

            return new NotScannedEntryResult
            {
                Assets = notScanned
            };
        }

        private decimal QuantityOnTruck
        {
            get
            {
                // Parsing uses the current culture and accepts the group separators that "N"
                // formatting adds, so "1,234" reads back as 1234 in en-US.
                if (!decimal.TryParse(this.quantityOnTruckInput.Value, out var val))
                {
                    // Text that cannot be parsed, such as an empty field, falls back to the loaded
                    // total. For example, clearing a field that held 5 reads as 5, which counts as
                    // unchanged.
                    val = this.quantityOnTruck;
                }

                return val;
            }

            set
            {
                this.quantityOnTruckInput.Value = value.ToString(this.formatString, CultureInfo.CurrentCulture.NumberFormat).Normalize();

                this.Adapter.UpdateRightNavigationBarButton(this.GetNextLabel(), this.Workflow.IsLastView(this.Workflow.CurrentView));
            }
        }

        private bool Validate()
        {
            // The precision check runs first, so a value with too many decimals shows that warning
            // even when the reason is also missing.
            if (!this.QuantityOnTruck.IsWithinPrecision(this.maxPrecision))
            {
                this.Adapter.WarningMessage = LocalizableStrings.QuantityMaxDecimalPlacesAllowedMessage.FormatUsing(this.maxPrecision);
                return false;
            }

            // A reason is needed only when the quantity differs from the loaded total and the
            // config requires one.
            if (this.originalQuantityOnTruck != this.QuantityOnTruck &&
                string.IsNullOrWhiteSpace(this.amendReason) && this.deviceConfig.AmendReasonRequired)
            {
                this.Adapter.WarningMessage = LocalizableStrings.PleaseProvideAnAmendReason;
                return false;
            }

            // Clearing the warning on success removes any message left from an earlier failed
            // check.
            this.Adapter.WarningMessage = null;
            return true;
        }

        private void InitializeLineItemDetails(Product product)
        {
            if (product == null)
            {
                throw new ArgumentNullException(nameof(product));
            }

            // Because && binds tighter than ||, this matches regular items against ProductCode.Id
            // and hard-good items against HardGoodProductCode.Id, and each branch first checks
            // that its code is not null.
            var items = this.lineItems
                .Where(li =>
                    ((!li.IsHardGood && product.ProductCode != null))
                    && li.ProductCodeId == product.ProductCode.Id
                    || (li.IsHardGood && product.HardGoodProductCode != null)
                    && li.ProductCodeId == product.HardGoodProductCode.Id)
                .ToArray();

            // If the product carries both codes, it is treated as a hard good.
            this.isHardGood = product.HardGoodProductCode != null;

            List<LotNumberWithDecimalQuantity> lotNumberWithDecimalQuantitys;
            // With no matching item, a zero-quantity line item is added to the action. The items
            // array was built before this, so the loaded total stays 0.
            if (items.None())
            {
                var truckInventoryLineItem = new TruckLoadInventoryLineItem
                {
                    IsHardGood = this.isHardGood,
                    ProductCodeId = this.isHardGood ? product.HardGoodProductCode.Id : product.ProductCode.Id,
                    ProductCodeName = this.isHardGood ? product.HardGoodProductCode.Name : product.ProductCode?.Name,
                    ProductCodeDescription = this.isHardGood ? product.HardGoodProductCode.Description : product.ProductCode?.Description,
                    QuantityOnTruck = 0M,
                };

                this.lineItems.Add(truckInventoryLineItem);
            }

            // Quantities are summed per lot number. For example, lots A 2.5, A 1 and B 3 give A
            // 3.5 and B 3.
            lotNumberWithDecimalQuantitys = items
                .Select(li => new { LotNumber = li.LotNumber, li.QuantityOnTruck })
                .GroupBy(item => item.LotNumber)
                .Select(group => new LotNumberWithDecimalQuantity
                {
                    LotNumber = group.Key,
                    Quantity = group.Sum(item => item.QuantityOnTruck),
                })
                .ToList();

            this.productCodeId = this.isHardGood ? product.HardGoodProductCode.Id : product.ProductCode.Id;
            this.productCodeName = this.isHardGood ? product.HardGoodProductCode?.Name : product.ProductCode?.Name;
            this.productCodeDescription = this.isHardGood ? product.HardGoodProductCode?.Description : product.ProductCode?.Description;
            // The per-lot sums are added up, so the example above loads a total of 6.5.
            this.quantityOnTruck = lotNumberWithDecimalQuantitys.Sum(li => li.Quantity);
        }
    }
}
