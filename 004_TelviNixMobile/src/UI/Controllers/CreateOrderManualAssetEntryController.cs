/*
 * Drives a screen where the user types an identifier by hand and adds it to an order being
 * created. When the options mark entry as device-based, the field takes either a tag number or a
 * serial number, and the user can toggle between them. A tag passes the asset validator and the
 * ranged rule before the new asset is looked up and added; otherwise the field takes a product
 * code that must satisfy a product code specification. InitializeAsync wires the adapter
 * callbacks, applies the mode-dependent field settings through UpdateEntryType, and then shows the
 * totals through UpdateScreen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.UI.Controllers
{
    public class CreateOrderManualAssetEntryController : CreateOrderEntryController<ICreateOrderManualAssetEntryAdapter, CreateOrderManualAssetEntryController>
    {
        private readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        private readonly AssetEntryValidator assetEntryValidator = IoC.Resolve<AssetEntryValidator>();
        private readonly RangedTrackNumRuleSpecification rangedTrackNumRuleSpec = IoC.Resolve<RangedTrackNumRuleSpecification>();
        /// <summary>
        /// Chooses asset entry (tag or serial) or product code entry; it is set once in the
        /// constructor and never changes afterwards.
        /// </summary>
        private readonly bool isOrderEntryAssetBasedOnDevice;
        /// <summary>
        /// Starts as Tag and is flipped only by ToggleAssetEntryType; it matters only when entry is
        /// device-based.
        /// </summary>
        private AssetEntryType assetEntryType;

        /// <summary>
        /// Scrubs the raw text by the rule of the current mode, so the same text can scrub
        /// differently after a toggle; this value both enables the buttons and becomes the
        /// identifier that is added.
        /// </summary>
        private string ScrubbedAssetIdentifier => InTagMode()
            ? Adapter.ManuallyEnteredIdentifier.ScrubAsTagNumber()
            : Adapter.ManuallyEnteredIdentifier.ScrubAsSerialNumber();

        public CreateOrderManualAssetEntryController(ICreateOrderManualAssetEntryAdapter adapter, List<OrderItem> existingItems, CreateOrderEntryOptions options)
            : base(adapter, existingItems, options)
        {
            isOrderEntryAssetBasedOnDevice = options.IsOrderEntryAssetBasedOnDevice;
            assetEntryType = AssetEntryType.Tag;
            Adapter.ErrorMessage = null;
        }

        public static void Create(ICreateOrderManualAssetEntryAdapter adapter, List<OrderItem> existingItems, CreateOrderEntryOptions options)
        {
            // Passes a copy of the existing items, so additions made on this screen do not alter
            // the caller's list.
            new CreateOrderManualAssetEntryController(adapter, new List<OrderItem>(existingItems), options);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            // Callbacks are wired and the field focused before the mode settings and totals are
            // applied.
            ConfigureAdapter();
            UpdateEntryType();
            UpdateScreen();
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            UpdateScreen();
        }

        private void SetViewTitle()
        {
            if (isOrderEntryAssetBasedOnDevice)
            {
                Adapter.ViewTitle = InTagMode()
                ? LocalizableStrings.ViewTitleManuallyAddAsssetsTag
                : LocalizableStrings.ViewTitleManuallyAddAsssetsSerial;
            }
            else
            {
                Adapter.ViewTitle = LocalizableStrings.ViewTitleManuallyAddProductCodeTag;
            }
        }

        /// <summary>
        /// Used only for tag entry; serial and product code entry always force the alpha keyboard.
        /// </summary>
        private void SetKeyboard()
        {
            // Alpha in the device default maps to the alpha keyboard, and any other default maps to
            // the numeric one.
            var mode = deviceConfig.BarcodeKeypadDefault == KeypadDefaults.Alpha ? KeyboardMode.Alpha : KeyboardMode.Numeric;
            Adapter.SetKeyboardMode = mode;
        }

        private void SetKeyboard(KeyboardMode mode)
        {
            Adapter.SetKeyboardMode = mode;
        }

        private void ConfigureAdapter()
        {
            Adapter.ManuallyAddAsset = ManuallyAddAsset;
            Adapter.ToggleEntryType = ToggleAssetEntryType;
            Adapter.Done = Done;
            Adapter.AssetIdentifierChanged = AssetIdentifierChanged;
            Adapter.FocusEntryField();
        }

        private void AssetIdentifierChanged()
        {
            // Buttons stay disabled while the scrubbed text is empty, for example when the raw
            // text scrubs down to nothing.
            Adapter.EnableButtons = ScrubbedAssetIdentifier.HasValue();
        }

        private void Done()
        {
            Adapter.SuccessAndDismiss(EnteredItems);
        }

        /// <summary>
        /// Device-based entry builds a tag or a serial from the scrubbed text and looks it up;
        /// otherwise the unscrubbed text is treated as a product code and added directly.
        /// </summary>
        private async Task ManuallyAddAsset(ShipReturnMode entryMode)
        {
            if (Options.IsOrderEntryAssetBasedOnDevice)
            {
                var assetIdentifier = ScrubbedAssetIdentifier;

                // Empty input returns silently, with no message or notification.
                if (assetIdentifier.DoesNotHaveValue()) return;

                // In tag mode the tag is set and the serial is empty; in serial mode the tag is
                // null and the serial is the identifier, so the checks below apply only to tags.
                var tag = InTagMode() ? new Tag { Value = assetIdentifier, EntryMethod = EntryMethod.Manual } : null;
                var assetEntry = new AssetEntry { Tag = tag };
                var serial = InSerialNumberMode() ? assetIdentifier : string.Empty;

                if (tag != null && tag.Value.HasValue())
                {
                    // The validator reports its message through the callback into ErrorMessage; a
                    // failure notifies the user and adds nothing.
                    if (!assetEntryValidator.Validate(assetEntry,null,null, message => { Adapter.ErrorMessage = message; }))
                    {
                        NotifyUser(success: false);
                        return;
                    }

                    // The ranged rule runs only after basic validation passes, and its failure is
                    // shown as a toast instead.
                    if (rangedTrackNumRuleSpec.IsSatisfiedBy(assetEntry) == false)
                    {
                        Adapter.ShowToast(rangedTrackNumRuleSpec.ErrorMessage);
                        NotifyUser(success: false);
                        return;
                    }
                }

                await LookupAndAdd(CreateNewAsset(tag, serial, entryMode), entryMode);
            }
            else
            {
                var productCode = Adapter.ManuallyEnteredIdentifier;

                if (productCode.DoesNotHaveValue()) return;

                var productCodeSpec = IoC.Resolve<ValidProductCodeSpecification>();

                // The specification is resolved on each call and limited to active, hard-goods and
                // service product codes before the check.
                productCodeSpec.ProductSearchType = ProductSearchTypes.ActiveProductCodes | ProductSearchTypes.HardGoods | ProductSearchTypes.ServiceProductCodes;

                var item = ScannedItem.WithTag(productCode, EntryMethod.Manual);

                if (productCodeSpec.IsSatisfiedBy(item) == false)
                {
                    Adapter.ShowToast(productCodeSpec.LocalizedErrorMessageFor(item));
                    return;
                }

                // Even after the specification passes, the scanned item must resolve to a
                // ProductCode; if it does not, the entered text is shown in a not-found toast.
                if (item.Item is not ProductCode product)
                {
                    Adapter.ShowToast(LocalizableStrings.ProductCodeNotFoundMessage.FormatUsing(productCode));
                    return;
                }

                Add(product, entryMode);
            }
        }

        private void ToggleAssetEntryType()
        {
            // Flips between the two modes, for example Tag to SerialNumber, and then reapplies the
            // placeholder, title, length and keyboard.
            assetEntryType = InTagMode() ? AssetEntryType.SerialNumber : AssetEntryType.Tag;
            UpdateEntryType();
        }

        private void UpdateEntryType()
        {
            Adapter.ManuallyEnteredAssetIdentifierPlaceholder = isOrderEntryAssetBasedOnDevice
                ? InTagMode() ? LocalizableStrings.PlaceholderTagNumber : LocalizableStrings.PlaceholderSerialNumber
                : LocalizableStrings.LabelProductCode;

            SetViewTitle();

            // Product code entry ignores assetEntryType and always uses the product code length
            // and the alpha keyboard.
            if (!isOrderEntryAssetBasedOnDevice)
            {
                Adapter.IsInProductCodeMode = true;
                SetMaxLength(MaxLengths.ProductCode);
                SetKeyboard(KeyboardMode.Alpha);
                return;
            }

            if (InTagMode())
            {
                Adapter.IsInTagMode = true;
                SetMaxLength(MaxLengths.Tag);
                SetKeyboard();
            }
            else
            {
                Adapter.IsInTagMode = false;
                SetMaxLength(MaxLengths.SerialNumber);
                SetKeyboard(KeyboardMode.Alpha);
            }
        }

        private void SetMaxLength(int maxLength)
        {
            // Truncates existing text before lowering the limit; for example, 12 characters under
            // a limit of 10 keep only the first 10.
            if (Adapter.ManuallyEnteredIdentifier.Length > maxLength)
            {
                Adapter.ManuallyEnteredIdentifier = Adapter.ManuallyEnteredIdentifier[..maxLength];
            }
            Adapter.EntryMaxLength = maxLength;
        }

        private bool InTagMode() => assetEntryType == AssetEntryType.Tag;

        private bool InSerialNumberMode() => !InTagMode();

        protected override void UpdateScreen()
        {
            SetViewTitle();

            // Totals are computed over every entered item; when there are none, the details panel
            // is hidden and the last-added details are cleared.
            var hasItems = EnteredItems.HasItems();

            Adapter.ShowAssetDetails = hasItems;
            Adapter.LastAddedDetails = null;

            if (hasItems)
            {
                Adapter.ShipCount = EnteredItems.Sum(i => i.ShipQuantity).Normalize();
                Adapter.ReturnCount = EnteredItems.Sum(i => i.ReturnQuantity).ToCultureString();

                SetLastAddedDetails();
            }

            // Re-evaluates button enablement, since a refresh can run without the identifier text
            // changing.
            AssetIdentifierChanged();
        }
    }
}
