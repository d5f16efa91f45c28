/*
 * Drives the screen where a user enters quantities for one delivery line item. An asset line item
 * takes whole-number not-scanned ship and return counts; a hard-goods line item takes a ship
 * quantity that may have decimals. The constructor reads the workflow options and device settings.
 * InitializeAsync builds a DeliveryEnterQuantityLineItem and wires the adapter's fields and
 * buttons, and for an empty asset product code it may first ask the user to choose a full product
 * code. ValidateNext checks the parsed inputs against the line item's bounds, and BeforeNextAsync
 * stores the counts and the ProductEntryResult in workflow data for later views.
 */
#nullable disable
using System.Diagnostics.CodeAnalysis;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// The deliveryLineItem field is rebuilt whenever a full product code is applied, so members
    /// read its bounds from the field each time rather than keeping copies.
    /// </summary>
    public class DeliveryEnterQuantityController : BaseSecondaryWorkflowController<IDeliveryEnterQuantityAdapter, DeliveryEnterQuantityController>
    {
        private readonly DeliveryEnterQuantityOptions options;
        /// <summary>
        /// Upper bound handed to every DeliveryEnterQuantityLineItem: 999999 for hard goods,
        /// otherwise the device's per-entry not-scanned limit.
        /// </summary>
        private readonly int maxNsQuantity;
        private readonly bool lotNumberCaptureEnabled;
        private readonly ProductCodeRepository productCodeRepository;
        private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
        private readonly CustomInfoRepository customInfoRepository;
        private readonly IsNotFullyTrackedProductCodeSpecification isNotFullyTrackedProductCodeSpecification;
        private readonly IsNotBulkTankSpecification isNotBulkTankSpecification;

        private readonly DeviceConfig deviceConfig;
        /// <summary>
        /// Decimal places allowed in the hard-goods ship quantity; asset line items get 0, and
        /// IsInputValid checks it only on the hard-goods path.
        /// </summary>
        private readonly int maxPrecision;

        /// <summary>
        /// These inputs hold raw text; ShipQuantity and ReturnQuantity parse them on every read.
        /// </summary>
        private Input<string> shipQuantityInput;
        private Input<string> returnQuantityInput;
        private SearchableRowComponentController<ProductCode> productCodeSearchController;
        private DeliveryEnterQuantityLineItem deliveryLineItem;
        /// <summary>
        /// Product code last applied from the search row; null until a selection is accepted, and
        /// compared by Id to detect a change.
        /// </summary>
        private ProductCode selectedFullProductCode;
        /// <summary>
        /// Created only when the options enable a unit price override;
        /// GetLineItemPriceOverrideAmount returns null otherwise.
        /// </summary>
        private OverrideUnitPriceComponentController overrideUnitPriceComponent;

        public DeliveryEnterQuantityController(IDeliveryEnterQuantityAdapter adapter) : base(adapter)
        {
            // Options come from workflow data under the options key, and a new default instance is
            // used when none was stored.
            options = Workflow.GetData<DeliveryEnterQuantityOptions>(Workflow.WorkflowOptionsKey) ?? new DeliveryEnterQuantityOptions();

            productCodeRepository = IoC.Resolve<ProductCodeRepository>();
            hardGoodProductCodeRepository = IoC.Resolve<HardGoodProductCodeRepository>();
            customInfoRepository = IoC.Resolve<CustomInfoRepository>();
            isNotFullyTrackedProductCodeSpecification = IoC.Resolve<IsNotFullyTrackedProductCodeSpecification>();
            isNotBulkTankSpecification = IoC.Resolve<IsNotBulkTankSpecification>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            maxNsQuantity = options.LineItem.IsHardGoodsLineItem ? 999999 : deviceConfig.MaxNSUserCanEnterAtATime;
            lotNumberCaptureEnabled = deviceConfig.LotNumberCaptureEnabled;

            maxPrecision = options.LineItem.IsHardGoodsLineItem ? deviceConfig.MaxHardGoodQuantityPrecision : 0;
        }

        protected override async Task InitializeAsync()
        {
            // Base initialization runs first so the adapter and workflow are ready before the
            // fields below are set.
            await base.InitializeAsync();

            // Built without a chosen full product code; HandleEmptyProductCodeLineItem further
            // down may replace it.
            deliveryLineItem = new DeliveryEnterQuantityLineItem(options, maxNsQuantity, deviceConfig.AllowDeliveryOfEmptyAssets);
            // Product codes and the lot-number flag go into workflow data where later views in the
            // workflow can read them.
            Workflow.SetData("NsProductCode", deliveryLineItem.LineItemProductCode);
            Workflow.SetData("HardGoodProductCode", deliveryLineItem.HardGoodProductCode);
            Workflow.SetData("LotNumberCaptureEnabled", lotNumberCaptureEnabled);
            Adapter.ViewTitle = deliveryLineItem.IsAssetLineItem ? LocalizableStrings.DeliverNotScannedsTitle : LocalizableStrings.DeliverHardGoodsTitle;

            Adapter.ShowPrimary = deliveryLineItem.ShouldShowDeliverQuantity;
            Adapter.ShowSecondary = deliveryLineItem.ShouldShowReturnQuantity;

            // The deliver field is enabled only when it is shown; for an asset line item it also
            // needs a branch transfer or a product code that passes the not-fully-tracked check at
            // the current working location.
            Adapter.EnablePrimary = deliveryLineItem.ShouldShowDeliverQuantity && (!deliveryLineItem.IsAssetLineItem || options.IsBranchTransfer || isNotFullyTrackedProductCodeSpecification.IsSatisfiedBy(deliveryLineItem.LineItemProductCode, AppData.CurrentAction?.WorkingLocationId).IsValid);

            Adapter.ItemName = deliveryLineItem.DisplayName;
            Adapter.ItemDescription = deliveryLineItem.Description;
            Adapter.ItemComments = deliveryLineItem.Comments;
            Adapter.Instruction = GenerateInstructions();

            // Field lengths are the digit count of the maximum, e.g. a maximum of 120 allows 3
            // characters.
            Adapter.MaxShipLength = deliveryLineItem.MaxShipQuantity.ToString().Length;
            Adapter.MaxReturnLength = deliveryLineItem.MaxReturnQuantity.ToString().Length;
            Adapter.OrderedShipQuantity = deliveryLineItem.OrderedShipQuantityTotal.ToString();
            Adapter.OrderedReturnQuantity = "⇦" + deliveryLineItem.OrderedReturnQuantity.ToString();
            Adapter.BillingCode = deliveryLineItem.BillingCode.HasValue() ? LocalizableStrings.OrderItemBillingCode.FormatUsing(deliveryLineItem.BillingCode) : null;

            // Assigning ShipQuantity goes through its setter, which also republishes the ship
            // values and refreshes the navigation label; the return setter only writes the text.
            Adapter.IncrementShip = () => ShipQuantity = Counter.IncrementQuantity(ShipQuantity, deliveryLineItem.MaxShipQuantity);
            Adapter.DecrementShip = () => ShipQuantity = Counter.DecrementQuantity(ShipQuantity, deliveryLineItem.MinShipQuantity, deliveryLineItem.MaxShipQuantity);

            Adapter.IncrementReturn = () => ReturnQuantity = Counter.IncrementQuantity(ReturnQuantity, deliveryLineItem.MaxReturnQuantity);
            Adapter.DecrementReturn = () => ReturnQuantity = Counter.DecrementQuantity(ReturnQuantity, deliveryLineItem.MinReturnQuantity, deliveryLineItem.MaxReturnQuantity);


            // Only the hard-goods ship input gets a DecimalPrecision, built from 12 and the
            // device's hard-good precision; asset line items get null constraints.
            var precisionConstraints = deliveryLineItem.IsHardGoodsLineItem ? new DecimalPrecision(12, deviceConfig.MaxHardGoodQuantityPrecision) : null;

            shipQuantityInput = new Input<string>(deliveryLineItem.ActualShipQuantity.Normalize(), _ => { }, precisionConstraints);
            returnQuantityInput = new Input<string>(deliveryLineItem.ActualReturnQuantity.ToString());

            Adapter.ActualShipQuantity = shipQuantityInput;
            Adapter.ActualReturnQuantity = returnQuantityInput;

            // Hidden by default; HandleEmptyProductCodeLineItem shows it only when there are
            // several product codes to choose from.
            Adapter.ShowProductCodeSearch = false;

            // Runs after the adapter and inputs are set up because it overwrites the product code
            // message, the return and continue switches, and possibly deliveryLineItem.
            HandleEmptyProductCodeLineItem();

            // Published after the product code handling so the minimum comes from the final line
            // item; for example, ship 5 with a minimum of 2 stores a NotScannedQuantity of 3.
            Workflow.SetData("ShipQuantity", ShipQuantity);
            Workflow.SetData("NotScannedQuantity", ShipQuantity - deliveryLineItem.MinShipQuantity);

            // The label depends on the ship quantity, so it can only be computed once the ship
            // input exists.
            Adapter.UpdateRightNavigationBarButton(GetNextLabel(), Workflow.IsLastView(Workflow.CurrentView));

            if (options.EnableUnitPriceOverride)
            {
                Adapter.EnablePriceAdjustment = true;
                overrideUnitPriceComponent = new OverrideUnitPriceComponentController(Adapter.OverrideUnitPriceComponentAdapter, Adapter, options.LineItem);
                overrideUnitPriceComponent.Initialize();
            }
        }

        /// <summary>
        /// Acts only for a non-branch-transfer asset line item whose product code is empty. It
        /// counts the full product codes linked to that empty code, plus one if the empty code
        /// itself may be delivered. With no choices nothing changes, with one choice the line item
        /// is rebuilt for it, and with several a restricted search row is shown and continuing is
        /// blocked until the user selects.
        /// </summary>
        private void HandleEmptyProductCodeLineItem()
        {
            if (options.IsBranchTransfer || options.LineItem.IsAssetLineItem == false || !options.LineItem.ProductCode.IsEmpty)
            {
                return;
            }

            bool emptyDeliveriesAllowed = AreEmptyDeliveriesAllowed(options.LineItem.ProductCode);

            var fullProductCodes = productCodeRepository.GetMany(ProductSearchTypes.FullProductCodes, emptyProductCodeIdFilter: deliveryLineItem.LineItemProductCode.Id, currentActionId: AppData.CurrentAction?.ActionId).ToArray();
            var plural = fullProductCodes.Length;

            // For example, two full codes with empty deliveries allowed give 3 choices and a
            // search; no full codes with empties allowed give 1 choice, which is the empty code.
            var total = emptyDeliveriesAllowed ? plural + 1 : plural;
            if (total == 0)
            {
                return;
            }

            if (total == 1)
            {
                // When the single choice is the empty code itself, null is passed as the full
                // product code.
                deliveryLineItem = new DeliveryEnterQuantityLineItem(options, maxNsQuantity, deviceConfig.AllowDeliveryOfEmptyAssets, plural == 0 ? null : fullProductCodes.First());
                // A message is shown only when the single choice is a full product code.
                if (plural == 1)
                {
                    Adapter.ProductCodeMessage = LocalizableStrings.MessageOneFullProductCodeAssignedX0X1.FormatUsing(deliveryLineItem.LineItemProductCode.Name, deliveryLineItem.ProductCodeToEdit.Name);
                }
                return;
            }

            var pcIds = fullProductCodes.Select(pc => pc.Id).ToList();

            if (emptyDeliveriesAllowed)
            {
                // Adding the empty code's own Id lets the user deliver the empty asset instead of
                // a full one.
                pcIds.Add(deliveryLineItem.LineItemProductCode.Id);
            }

            var searchOptions = SearchOptions.AllProductCodes(AppData.CurrentAction?.ActionId);
            // The search is limited to exactly the candidate Ids collected above.
            searchOptions.LimitToIds = pcIds;

            productCodeSearchController = new SearchableRowComponentController<ProductCode>(Adapter.ProductCodeSearchRowComponent,
                Adapter,
                searchOptions,
                new SearchableRowConfig<ProductCode>
                {
                    SelectedAction = (productCode, keyedIn) => OnProductCodeSelected(productCode)
                });
            productCodeSearchController.Initialize();

            Adapter.ShowProductCodeSearch = true;
            // Return entry and continuing stay off until OnProductCodeSelected accepts a non-null
            // selection.
            Adapter.EnableSecondary = false;
            Adapter.CanContinue = false;

            //Because we have more than 1 product code found we need to prompt the user to select one of the two options
            SetProductCodeSelectionMessage(emptyDeliveriesAllowed, plural);
        }

        /// <summary>
        /// The caller reaches this only with at least two choices, so when empties are allowed
        /// there is at least one full code. The message names the single full code, or stays
        /// generic when there are several.
        /// </summary>
        private void SetProductCodeSelectionMessage(bool emptyDeliveriesAllowed, int fullProductCodesCount)
        {
            if (emptyDeliveriesAllowed)
            {
                if (fullProductCodesCount == 1)
                {
                    Adapter.ProductCodeMessage = Adapter.ProductCodeMessage = LocalizableStrings.MessageSelectFullOrEmptyProductCodeForEmptyX0FullX1.FormatUsing(deliveryLineItem.LineItemProductCode.Name, deliveryLineItem.ProductCodeToEdit.Name);
                    return;
                }

                if (fullProductCodesCount > 1)
                {
                    Adapter.ProductCodeMessage = LocalizableStrings.MessageSelectFullOrEmptyProductCodeForEmptyX0MultipleFulls.FormatUsing(deliveryLineItem.LineItemProductCode.Name);
                    return;
                }
            }
            else
            {
                Adapter.ProductCodeMessage = LocalizableStrings.MessageSelectFullProductCodeForEmptyX0.FormatUsing(deliveryLineItem.LineItemProductCode.Name);
            }
        }

        private bool AreEmptyDeliveriesAllowed(ProductCode productCode)
        {
            // The device switch is checked first, so no custom info lookup happens when the device
            // disallows empty deliveries.
            if (deviceConfig.AllowDeliveryOfEmptyAssets == false)
            {
                return false;
            }

            // Empty deliveries need both the device setting and an EmptyDeliveryAllowed custom info record
            // on the product code with BooleanValue true. A missing record counts as not allowed.
            var customInfo = customInfoRepository.GetByItemIdAndTypeId(productCode.Id, CustomInfo.KnownTypes.EmptyDeliveryAllowed).FirstOrDefault();
            return customInfo?.BooleanValue == true;
        }

        [SuppressMessage("ReSharper", "AsyncVoidMethod")]
        private async void OnProductCodeSelected(ProductCode selectedProductCode)
        {
            // Branch transfers never build the search row, so a selection is ignored for them.
            if (options.IsBranchTransfer)
            {
                return;
            }

            if (selectedProductCode == null)
            {
                // A cleared selection blocks continuing but keeps the current line item.
                Adapter.CanContinue = false;
                return;
            }

            // A change means the selected Id differs from the last applied full product code.
            var changingProductCode = selectedProductCode.Id != selectedFullProductCode?.Id;
            // Confirmation is asked only when the user has edited the return quantity away from
            // the line item's value; otherwise the switch happens without a prompt.
            if (changingProductCode && deliveryLineItem.ActualReturnQuantity != ReturnQuantity)
            {
                if (await ConfirmFullProductCodeChange(selectedProductCode) == false)
                {
                    //User selected to keep old product code over selecting new product code.
                    //To deselect we go through the search controller to set the display text to product code again
                    productCodeSearchController.DisplayText = deliveryLineItem.ProductCodeToEdit.Name;
                    changingProductCode = false;
                }
            }

            if (changingProductCode)
            {
                selectedFullProductCode = selectedProductCode;
                // Rebuilding the line item for the chosen code changes the return bounds and which
                // product code the entries target.
                deliveryLineItem = new DeliveryEnterQuantityLineItem(options, maxNsQuantity, deviceConfig.AllowDeliveryOfEmptyAssets, selectedProductCode);
            }

            // Return limits and buttons are rebound to the current line item whether or not the
            // code changed.
            Adapter.MaxReturnLength = deliveryLineItem.MaxReturnQuantity.ToString().Length;
            Adapter.IncrementReturn = () => ReturnQuantity = Counter.IncrementQuantity(ReturnQuantity, deliveryLineItem.MaxReturnQuantity);
            Adapter.DecrementReturn = () => ReturnQuantity = Counter.DecrementQuantity(ReturnQuantity, deliveryLineItem.MinReturnQuantity, deliveryLineItem.MaxReturnQuantity);

            if (changingProductCode)
            {
                // A fresh input resets the return text to the new line item's value, discarding
                // the user's entry; without a change the typed value is kept.
                returnQuantityInput = new Input<string>(deliveryLineItem.ActualReturnQuantity.ToString());
                Adapter.ActualReturnQuantity = returnQuantityInput;
            }

            // The obsolete product code warning is skipped once a selection has been made.
            Adapter.Instruction = GenerateInstructions(true);
            Adapter.CanContinue = true;
            Adapter.EnableSecondary = true;
        }

        private async Task<bool> ConfirmFullProductCodeChange(ProductCode newProductCode)
        {
            var title = LocalizableStrings.DeliverEnterQuantityNotScannedConfirmFullProductCodeChangedTitle;
            var message = LocalizableStrings.DeliverEnterQuantityNotScannedConfirmChangeFullProductCodeMessage.FormatUsing(deliveryLineItem.ProductCodeToEdit.Name, newProductCode.Name);
            var accept = LocalizableStrings.DeliverEnterQuantityNotScannedUseNewProductCodeOption;
            var cancel = LocalizableStrings.DeliverEnterQuantityNotScannedKeepOldProductCodeOption;

            return await Adapter.ConfirmAsync(title, message, accept, cancel);
        }

        /// <summary>
        /// Text that does not parse reads as one below MinShipQuantity, e.g. an empty field with a
        /// minimum of 2 reads as 1. That makes IsInputValid fail on the minimum instead of treating
        /// bad text as zero.
        /// </summary>
        private decimal ShipQuantity
        {
            get
            {
                if (!decimal.TryParse(shipQuantityInput.Value, out var quantity))
                {
                    quantity = deliveryLineItem.MinShipQuantity - 1;
                }
                return quantity;
            }
            set
            {
                // The setter republishes ShipQuantity and NotScannedQuantity and refreshes the
                // navigation label, because the label depends on the ship amount.
                shipQuantityInput.Value = value.Normalize();
                Workflow.SetData("ShipQuantity", ShipQuantity);
                Workflow.SetData("NotScannedQuantity", ShipQuantity - deliveryLineItem.MinShipQuantity);
                Adapter.UpdateRightNavigationBarButton(GetNextLabel(), Workflow.IsLastView(Workflow.CurrentView));
            }
        }

        private int ReturnQuantity
        {
            get
            {
                // Only whole numbers parse here, so text such as 1.5 also reads as one below the
                // minimum and fails validation.
                if (!int.TryParse(returnQuantityInput.Value, out var quantity))
                {
                    quantity = deliveryLineItem.MinReturnQuantity - 1;
                }
                return quantity;
            }
            set
            {
                returnQuantityInput.Value = value.ToString();
            }

        }

        /// <summary>
        /// The first failing check wins and sets the message returned to ValidateNext. Asset line
        /// items check ship minimum, ship maximum, return minimum, return maximum, then a new line
        /// with both quantities zero. Hard goods check only the ship quantity.
        /// </summary>
        private bool IsInputValid(out string message)
        {
            message = null;
            if (deliveryLineItem.IsAssetLineItem)
            {
                if (ShipQuantity < deliveryLineItem.MinShipQuantity)
                {
                    // A minimum of 0 uses the plain message; a positive minimum uses the Pod
                    // variant of the message.
                    message = deliveryLineItem.MinShipQuantity == 0
                        ? LocalizableStrings.ShipQuantityBelowMinimumMessage.FormatUsing(deliveryLineItem.MinShipQuantity)
                        : LocalizableStrings.PodShipQuantityBelowMinimumMessage.FormatUsing(deliveryLineItem.MinShipQuantity);
                    return false;
                }

                if (ShipQuantity > deliveryLineItem.MaxShipQuantity)
                {
                    message = LocalizableStrings.ShipQuantityExceedsMaximumMessageX0.FormatUsing(deliveryLineItem.MaxShipQuantity);
                    return false;
                }

                if (ReturnQuantity < deliveryLineItem.MinReturnQuantity)
                {
                    message = deliveryLineItem.MinReturnQuantity == 0
                        ? LocalizableStrings.ReturnQuantityBelowMinimumMessage.FormatUsing(deliveryLineItem.MinReturnQuantity)
                        : LocalizableStrings.PodReturnQuantityBelowMinimumMessage.FormatUsing(deliveryLineItem.MinReturnQuantity);
                    return false;
                }

                if (ReturnQuantity > deliveryLineItem.MaxReturnQuantity)
                {
                    message = LocalizableStrings.ReturnQuantityExceedsMaximumMessageX0.FormatUsing(deliveryLineItem.MaxReturnQuantity);
                    return false;
                }

                // A new asset line must ship or return at least one item.
                if (options.IsNewLine && ShipQuantity == decimal.Zero && ReturnQuantity == 0)
                {
                    message = LocalizableStrings.ShipReturnQuantitiesOutOfRangeMessage.FormatUsing(1);
                    return false;
                }

                return true;
            }

            //This is for a hard good line item instead.
            if (ShipQuantity < deliveryLineItem.MinShipQuantity || ShipQuantity > deliveryLineItem.MaxShipQuantity)
            {
                message = LocalizableStrings.QuantityOutOfRangeMessage.FormatUsing(deliveryLineItem.MinShipQuantity, deliveryLineItem.MaxShipQuantity);
                return false;
            }

            // We need an extra check on the ship field to ensure it isn't being entered with more than the accepted decimal places
            if (ShipQuantity.IsWithinPrecision(maxPrecision) == false)
            {
                message = LocalizableStrings.QuantityMaxDecimalPlacesAllowedMessage.FormatUsing(maxPrecision);
                return false;
            }

            // A new hard-goods line needs a nonzero ship quantity, so the message reports 1 as the
            // lower bound.
            if (options.IsNewLine && ShipQuantity == decimal.Zero)
            {
                message = LocalizableStrings.QuantityOutOfRangeMessage.FormatUsing(1, deliveryLineItem.MaxShipQuantity);
                return false;
            }

            return true;
        }



        /// <summary>
        /// Precedence: hard goods get no instruction, then branch transfer text, then the obsolete
        /// warning unless skipped, then bulk tank and fully tracked errors, then empty or full
        /// asset text.
        /// </summary>
        private string GenerateInstructions(bool skipObsoleteProductCodeWarning = false)
        {
            if (deliveryLineItem.IsAssetLineItem == false)
            {
                return null;
            }

            if (options.IsBranchTransfer)
            {
                return deliveryLineItem.MinShipQuantity > 0
                    ? LocalizableStrings.NotScannedOnlyShipAllowedInstructionsX0.FormatUsing(deliveryLineItem.MinShipQuantity)
                    : LocalizableStrings.NotScannedOnlyShipAllowedInstructions;
            }

            if (deliveryLineItem.IsForObsoleteAssetProductCode && skipObsoleteProductCodeWarning == false)
            {
                return deliveryLineItem.EmptyScannedReturnQuantity > 0
                    ? LocalizableStrings.PodProductCodeIsObsoleteInstructionsX0X1.FormatUsing(deliveryLineItem.LineItemProductCode.Name, deliveryLineItem.EmptyScannedReturnQuantity)
                    : LocalizableStrings.ProductCodeIsObsoleteInstructionsX0.FormatUsing(deliveryLineItem.LineItemProductCode.Name);
            }

            var bulkTankValidationResult = isNotBulkTankSpecification.IsSatisfiedBy(deliveryLineItem.LineItemProductCode);
            if (bulkTankValidationResult.IsInvalid)
            {
                return bulkTankValidationResult.ErrorMessage;
            }

            var fullyTrackedValidationResult = isNotFullyTrackedProductCodeSpecification.IsSatisfiedBy(deliveryLineItem.LineItemProductCode, AppData.CurrentAction?.WorkingLocationId);
            if (fullyTrackedValidationResult.IsInvalid)
            {
                return fullyTrackedValidationResult.ErrorMessage;
            }


            // Product codes that are not full take the empty-asset wording.
            return deliveryLineItem.LineItemProductCode.IsFull == false
                    ? GenerateEmptyAssetLineItemInstructions()
                    : GenerateFullAssetLineItemInstructions();
        }

        /// <summary>
        /// After a full code is selected and related returns exist, the text names that code with
        /// the minimum return; otherwise it falls back to the scanned-empty return count, or null
        /// when that is 0.
        /// </summary>
        private string GenerateEmptyAssetLineItemInstructions()
        {
            if (selectedFullProductCode != null && deliveryLineItem.RelatedProductCodeReturnQuantity > 0)
            {
                return LocalizableStrings.DeliverEnterQuantityNotScannedReturnOnlyMultipleFullProductCodeInstructions.FormatUsing(deliveryLineItem.MinReturnQuantity, selectedFullProductCode.Name);
            }
            return deliveryLineItem.EmptyScannedReturnQuantity > 0 ? LocalizableStrings.DeliverEnterQuantityNotScannedReturnOnlyInstruction.FormatUsing(deliveryLineItem.EmptyScannedReturnQuantity) : null;
        }

        /// <summary>
        /// Joins the minimum-ship text with the full-return text, separated by a blank line. For
        /// example, minimum ship 2, scanned empty returns 3 and one non-scanned full return give
        /// both paragraphs; a minimum ship of 0 leaves only the full-return text.
        /// </summary>
        private string GenerateFullAssetLineItemInstructions()
        {
            var instruction1 = default(string);

            if (deliveryLineItem.MinShipQuantity > 0 && deliveryLineItem.EmptyScannedReturnQuantity > 0)
            {
                instruction1 = LocalizableStrings.DeliverEnterQuantityNotScannedInstruction.FormatUsing(deliveryLineItem.MinShipQuantity, deliveryLineItem.EmptyScannedReturnQuantity);
            }
            else if (deliveryLineItem.MinShipQuantity > 0)
            {
                instruction1 = LocalizableStrings.DeliverEnterQuantityNotScannedShipOnlyInstruction.FormatUsing(deliveryLineItem.MinShipQuantity);
            }
            if (options.NonScannedFullReturnQuantity <= 0)
            {
                return instruction1;
            }

            var instruction2 = LocalizableStrings.DeliverEnterQuantityFullReturnInstructions.FormatUsing(options.NonScannedFullReturnQuantity, deliveryLineItem.LineItemProductCode.Name);

            return instruction1 == null ? instruction2 : instruction1 + Environment.NewLine + Environment.NewLine + instruction2;
        }

        protected override object GetResult()
        {
            // The keyboard is dismissed first, and each part of the result is null when it does
            // not apply to this line item.
            Adapter.DismissKeyboard();
            return new ProductEntryResult
            {
                NotScannedEntryResult = GetNotScannedResult(),
                HardGoodEntry = GetHardGoodResult(),
                UnitPriceOverrideAmount = GetLineItemPriceOverrideAmount()
            };
        }

        /// <summary>
        /// Unlike the asset path, the hard-goods quantity is the full decimal ShipQuantity with no
        /// minimum subtracted.
        /// </summary>
        private HardGoodEntry GetHardGoodResult()
        {
            if (!deliveryLineItem.IsHardGoodsLineItem)
            {
                return null;
            }

            var entry = new HardGoodEntry
            {
                HardGoodProductCode = options.LineItem.HardGoodProductCode,
                OrderItemOwnerFlagId = options.LineItem.OrderItemOwnerFlag?.Id,
                LineNumber = options.LineItem.LineNumber,
                Quantity = ShipQuantity,
                LotNumberWithQuantity = deliveryLineItem.LotNumberWithQuantity
            };

            return entry;
        }

        private MonetaryAmount GetLineItemPriceOverrideAmount()
        {
            if (!options.EnableUnitPriceOverride || overrideUnitPriceComponent == null)
            {
                return null;
            }

            return overrideUnitPriceComponent.GetOverrideAmount();
        }

        protected override bool ValidateNext()
        {
            var valid = IsInputValid(out var message);
            // A valid input clears any earlier warning, because IsInputValid sets the message to
            // null.
            Adapter.WarningMessage = message;
            return valid;
        }

        protected override Task BeforeNextAsync()
        {
            // Ship values are published again and the result is stored so later views in the
            // workflow can read it.
            Workflow.SetData("ShipQuantity", ShipQuantity);
            Workflow.SetData("NotScannedQuantity", ShipQuantity - deliveryLineItem.MinShipQuantity);
            Workflow.SetData("ProductEntryResult", GetResult());
            return Task.CompletedTask;
        }

        /// <summary>
        /// Responsible for creating actual result based on validated and selected data.
        /// </summary>
        private NotScannedEntryResult GetNotScannedResult()
        {
            if (!deliveryLineItem.IsAssetLineItem)
            {
                return null;
            }

            var entries = new List<NotScannedAssetEntry>();
            // All entries in one result share the same UTC timestamp.
            var enteredAt = DateTime.UtcNow;

            // The cast drops any fraction, and only the amount above the minimum is recorded, e.g.
            // ship 5 with a minimum of 2 gives an entry of 3.
            var shipQuantity = (int)ShipQuantity - deliveryLineItem.MinShipQuantity;

            if (deliveryLineItem.ShouldShowDeliverQuantity)
            {
                entries.Add(new NotScannedAssetEntry
                {
                    ProductCode = deliveryLineItem.ProductCodeToEdit,
                    OrderItemOwnerFlag = options.LineItem.OrderItemOwnerFlag,
                    LineNumber = options.LineItem.LineNumber,
                    Quantity = shipQuantity,
                    EnteredAt = enteredAt,
                    IsShip = true,
                    LotNumberWithQuantity = deliveryLineItem.LotNumberWithQuantity
                });
            }

            // Return entries require the original options line item to be an asset line item, not
            // just the rebuilt one.
            if (options.LineItem.IsAssetLineItem && deliveryLineItem.ShouldShowReturnQuantity)
            {
                //If this device doesn't allow editing empty assets AND the currently select product code has no selected related product code then we need to account for return quantities from
                //the other product code which this empty asset has an entry for.
                var alreadyReturnedQuantity = !deliveryLineItem.ProductCodeToEdit.IsEmpty || AreEmptyDeliveriesAllowed(deliveryLineItem.ProductCodeToEdit)
                    ? 0
                    : options.FullLineItemsForSelectedLineItem?.Sum(li => li.NonScannedReturnQuantity) ?? 0;

                // Example: return 4, minimum 1 and 5 already returned on full line items give -2.
                var returnQuantity = ReturnQuantity - deliveryLineItem.MinReturnQuantity - alreadyReturnedQuantity;

                //If free quantity weren't enough to fulfill complete return quantity, we return empty quantities to line items previously depleted.
                if (returnQuantity < 0 && alreadyReturnedQuantity > 0)
                {
                    // Continuing the example, 5 + (-2) = 3 goes back to the first full line item
                    // and the edited code's return becomes 0.
                    alreadyReturnedQuantity += returnQuantity;
                    returnQuantity = 0;

                    //We create a new line item based on the options line item details we created above.
                    var originalLineItem = options.FullLineItemsForSelectedLineItem.First().LineItem;
                    entries.Add(new NotScannedAssetEntry
                    {
                        ProductCode = originalLineItem.ProductCode,
                        OrderItemOwnerFlag = originalLineItem.OrderItemOwnerFlag,
                        LineNumber = originalLineItem.LineNumber,
                        Quantity = alreadyReturnedQuantity,
                        EnteredAt = enteredAt,
                        IsShip = false,
                        LotNumberWithQuantity = deliveryLineItem.LotNumberWithQuantity,
                        IsIneligibleForLotNumbers = true,
                    });
                }

                // In this branch the edited product code's return entry is always added, even when
                // its quantity is 0.
                entries.Add(new NotScannedAssetEntry
                {
                    ProductCode = deliveryLineItem.ProductCodeToEdit,
                    OrderItemOwnerFlag = options.LineItem.OrderItemOwnerFlag,
                    LineNumber = options.LineItem.LineNumber,
                    Quantity = returnQuantity,
                    EnteredAt = enteredAt,
                    LotNumberWithQuantity = deliveryLineItem.LotNumberWithQuantity,
                    IsShip = false,
                    IsIneligibleForLotNumbers = true,
                });
            }

            return new NotScannedEntryResult { Assets = entries };
        }

        /// <summary>
        /// Order: volume-required asset shipping goes to Next, lot capture off gives Done, then a
        /// lot-number-required product code with ship above the minimum gives Next. This method
        /// tolerates a null deliveryLineItem.
        /// </summary>
        protected override string GetNextLabel()
        {

            //If Volume required is enabled and there is more than 0 ship quantity, the non Scanned will go to the volume view.
            if (deliveryLineItem != null && deliveryLineItem.IsAssetLineItem && ShipQuantity > decimal.Zero && options.VolumeRequired)
            {
                return LocalizableStrings.MenuNext;
            }
            //If Lot number is not enabled, Done
            if (!lotNumberCaptureEnabled)
            {
                return LocalizableStrings.MenuDone;
            }

            if (deliveryLineItem?.IsAssetLineItem ?? false)
            {
                // The product code is read again from the repository to get its lot-number
                // requirement.
                var productCode = productCodeRepository.Get(deliveryLineItem.LineItemProductCode.Id);

                //If NS Lot number is enabled and there is more than 0 ship quantity, Next
                if (productCode != null && productCode.IsLotNumberRequiredDuringDelivery && (ShipQuantity - deliveryLineItem.MinShipQuantity > 0))
                {
                    return LocalizableStrings.MenuNext;
                }
                return LocalizableStrings.MenuDone;
            }

            if (deliveryLineItem?.IsHardGoodsLineItem ?? false)
            {
                // Hard goods follow the same rule using the hard-good product code's lot-number
                // flag.
                var hardGoodProductCode = hardGoodProductCodeRepository.Get(deliveryLineItem.HardGoodProductCode.Id);

                //If NS Lot number is enabled and there is more than 0 ship quantity, Next
                if (hardGoodProductCode != null && hardGoodProductCode.IsLotNumberRequiredDuringDelivery && (ShipQuantity - deliveryLineItem.MinShipQuantity > 0))
                {
                    return LocalizableStrings.MenuNext;
                }
                return LocalizableStrings.MenuDone;
            }

            return LocalizableStrings.MenuDone; //shouldn't happen
        }
    }
}
