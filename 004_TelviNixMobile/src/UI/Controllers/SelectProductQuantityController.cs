/*
 * Lets the user enter how many of one product to ship and, where allowed, return, or remove a
 * product already entered. The product and owner flag come from workflow data, and the product can
 * be replaced from the options. InitializeAsync builds one quantity component, or two when returns
 * are possible, each defaulting to any quantity already entered for that direction. GetResult
 * turns the entered quantities into asset, hard-good and service entries, or into a removal when
 * the user confirmed one. The removal flag set by RemoveProduct short-circuits both validation and
 * the result.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectProductQuantityController : BaseSecondaryWorkflowController<ISelectProductQuantityAdapter, SelectProductQuantityController>
    {
        private readonly ProductEntryOptions options;
        private QuantityComponentController primaryQuantity;
        private QuantityComponentController secondaryQuantity;
        /// <summary>
        /// Set by RemoveProduct; once true, ValidateNext passes and GetResult returns only a
        /// removal.
        /// </summary>
        private bool removeConfirmed;
        private OrderItemOwnerFlag OwnerFlag => Workflow.GetData<OrderItemOwnerFlag>("OwnerFlag");
        private Product Product
        {
            get => Workflow.GetData<Product>("Product");
            set => Workflow.SetData("Product", value);
        }
        /// <summary>
        /// Returns allow zero on either side, so a return-only entry can ship 0; without returns at
        /// least 1 is required.
        /// </summary>
        private int MinQuantity => CanReturn ? 0 : 1;
        /// <summary>
        /// Returns apply only to products with an asset product code and an entry mode that allows
        /// both ship and return.
        /// </summary>
        private bool CanReturn => NotScannedEntryModeExtensions.CanShipAndReturn(options.EntryMode) && Product.ProductCode is not null;

        public SelectProductQuantityController(ISelectProductQuantityAdapter adapter)
            : base(adapter)
        {
            options = Workflow.GetData<ProductEntryOptions>(Workflow.WorkflowOptionsKey) ?? new ProductEntryOptions();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            if(options.ViewTitle.HasValue()) Adapter.ViewTitle = options.ViewTitle;
            if(options.Product is not null) Product = options.Product;
            Adapter.ProductName = Product.DisplayName;
            Adapter.ProductDescription = Product.Description;
            Adapter.ShowSecondary = NotScannedEntryModeExtensions.CanShipAndReturn(options.EntryMode) && Product.ProductCode is not null;
            Adapter.ShowRemoveProduct = options.SupportRemoveProduct && IsProductAlreadyAdded();
            Adapter.RemoveProduct = RemoveProduct;
            var primaryQuantityOptions = new QuantityOptions
            {
                MinQuantity = MinQuantity,
                MaxQuantity = Product.ServiceProductCode is not null ? 1 : options.MaxItemQuantity,
                Label = LocalizableStrings.LabelQuantity,
                SupportsDecimals = Product.HardGoodProductCode is not null
            };
            // The secondary component is created only here, so it stays null when returns are not
            // possible and ValidateQuantities receives null.
            if(CanReturn)
            {
                primaryQuantityOptions.Label = LocalizableStrings.LabelNotScannedQuantityShip;
                var secondaryQuantityOptions = new QuantityOptions
                {
                    MinQuantity = MinQuantity,
                    MaxQuantity = options.MaxItemQuantity,
                    Label = LocalizableStrings.LabelNotScannedQuantityReturn,
                };
                secondaryQuantity = new QuantityComponentController(Adapter.SecondaryQuantity, Adapter, secondaryQuantityOptions)
                {
                    Quantity = GetDefaultQuantity(false),
                };
            }
            primaryQuantity = new QuantityComponentController(Adapter.PrimaryQuantity, Adapter, primaryQuantityOptions)
            {
                Quantity = GetDefaultQuantity(NotScannedEntryModeExtensions.CanShip(options.EntryMode)),
            };
        }

        private bool IsProductAlreadyAdded() => options.ProductQuantities.ForProduct(Product).Any();

        private async Task RemoveProduct()
        {
            // The product's display name is formatted into the configured removal prompt.
            var prompt = options.RemoveProductPrompt.FormatUsing(Product.DisplayName);
            removeConfirmed = await Adapter.ConfirmAsync(options.RemoveProductButtonTitle, prompt, LocalizableStrings.Remove, LocalizableStrings.DontRemove);
            // Confirming goes straight to Next, whose validation passes because removeConfirmed is
            // already set.
            if (removeConfirmed) await Next();
        }

        private decimal GetDefaultQuantity(bool isShip)
        {
            // Falls back to an empty list when no quantities were passed; an existing quantity of
            // 3 gives 3, while 0 or none gives MinQuantity, e.g. 1 without returns.
            var quantity = (options.ProductQuantities ?? Enumerable.Empty<IProductQuantity>()).DirectionQuantity(Product, isShip);
            return quantity > 0m ? quantity : MinQuantity;
        }

        protected override bool ValidateNext()
        {
            if (removeConfirmed) return true;
            var isValid = primaryQuantity.ValidateQuantities(CanReturn, secondaryQuantity, out var warningMessage);
            Adapter.WarningMessage = warningMessage;
            return isValid;
        }

        protected override object GetResult()
        {
            // The keyboard is dismissed before building the result, including for a removal.
            Adapter.DismissKeyboard();
            if (removeConfirmed) return new ProductEntryResult { ProductToRemove = Product };
            
            // One timestamp is shared by the ship and return entries.
            var enteredAt = DateTime.UtcNow;
            // Asset entries exist only for products with a product code; quantities are cast to
            // whole numbers because assets are counted.
            var nonHardGoodEntries = Product.ProductCode.NullOr(pc =>
            {
                var items = new List<NotScannedAssetEntry>
                {
                    new()
                    {
                        ProductCode = pc,
                        Quantity = (int)primaryQuantity.Quantity,
                        EnteredAt = enteredAt,
                        IsShip = NotScannedEntryModeExtensions.CanShip(options.EntryMode),
                        OrderItemOwnerFlag = OwnerFlag,
                    }
                };
                if (CanReturn)
                {
                    // The return line reads the secondary quantity and is always marked as not
                    // shipping.
                    items.Add(new NotScannedAssetEntry
                    {
                        ProductCode = Product.ProductCode,
                        Quantity = (int)secondaryQuantity.Quantity,
                        EnteredAt = enteredAt,
                        IsShip = false,
                        OrderItemOwnerFlag = OwnerFlag,
                    });
                }
                return items;
            });
            // Hard goods keep the decimal quantity and store only the owner flag's id.
            var hardGoodEntry = Product.HardGoodProductCode.NullOr(hg => new HardGoodEntry
            {
                HardGoodProductCode = hg,
                OrderItemOwnerFlagId = OwnerFlag?.Id,
                Quantity = primaryQuantity.Quantity,
            });
            var serviceItemEntry = Product.ServiceProductCode.NullOr(si => new ServiceItemEntry
            {
                ServiceProductCode = si
            });
            return new ProductEntryResult
            {
                NotScannedEntryResult = nonHardGoodEntries.NullOr(ns => new NotScannedEntryResult { Assets = ns }),
                HardGoodEntry = hardGoodEntry,
                ServiceItemEntry = serviceItemEntry,
            };
        }
    }
}
