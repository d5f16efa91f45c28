/*
 * Holds the state of one secondary workflow: its type, its ordered views, the current view and a
 * key-to-object data bag that the workflow's views write into and read back through SetData and
 * GetData. IsViewValid decides, for the current workflow type, whether a given view applies. It
 * reads the data bag, the device configuration resolved from IoC, and AppData.CurrentAction.
 * IsFirstView and IsLastView rely on it to find the first and last applicable views in Views.
 * WorkflowType, Views and any data a rule reads must be set before validity is asked, because the
 * rules read them at call time.
 */
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Infrastructure;

public class SecondaryWorkflow
{
    #region Properties

    /// <summary>
    /// Only SecondaryAddNew has a title entry, so ViewTitle yields null for every other workflow
    /// type.
    /// </summary>
    private readonly Dictionary<SecondaryWorkflowType, string> viewTitleDictionary;

    /// <summary>
    /// Stores any data needed for user during the course of the workflow that initiates calling into the
    /// secondary workflow.  In other words, throughout the activity of the user performing a secondary workflow.
    /// Data is stored in the form of: 'key' -> 'value'.
    /// The key, should always be passed to the target view by the sender, and all consequent views within the
    ///  workflow's series of views.
    /// </summary>
    private IDictionary<string, object> DataObjects { get; }

    /// <summary>
    /// Drives every branch in IsViewValid and the prefixes of WorkflowOptionsKey and
    /// WorkflowDataKey, so changing it mid-flow changes which views apply and which stored entries
    /// those keys reach.
    /// </summary>
    public SecondaryWorkflowType WorkflowType { get; set; }

    /// <summary>
    /// Derived from the enum name, e.g. ClassifyAsset gives "ClassifyAsset_Options" and
    /// WorkflowDataKey gives "ClassifyAsset_Data".
    /// </summary>
    public string WorkflowOptionsKey => $"{WorkflowType}_Options";
    public string WorkflowDataKey => $"{WorkflowType}_Data";
    /// <summary>
    /// Unlike the two keys above, this key has no workflow-type prefix.
    /// </summary>
    public string OwnershipDataKey => "Ownership";

    /// <summary>
    /// The array order defines navigation; first and last are chosen among views that pass
    /// IsViewValid, not by raw position.
    /// </summary>
    public MobileViews[] Views { get; set; }

    public MobileViews CurrentView { get; set; }

    #endregion

    #region Constructors

    public SecondaryWorkflow()
    {
        DataObjects = new Dictionary<string, object>();
        viewTitleDictionary = new Dictionary<SecondaryWorkflowType, string>
        {
            {SecondaryWorkflowType.SecondaryAddNew, LocalizableStrings.ViewTitleAddNew},
        };
    }

    #endregion

    #region Methods

    /// <summary>
    /// Example: Views [A, B, C] with C invalid makes B the last view. Last with a predicate throws
    /// InvalidOperationException when no view is valid.
    /// </summary>
    public bool IsLastView(MobileViews view)
    {
        return view.Equals(Views.Last(IsViewValid));
    }

    /// <summary>
    /// Mirrors IsLastView; First throws InvalidOperationException when no view in Views passes
    /// IsViewValid.
    /// </summary>
    public bool IsFirstView(MobileViews view)
    {
        return view.Equals(Views.First(IsViewValid));
    }

    /// <summary>
    /// Checks run in order; a matching workflow-type branch that does not return falls through to
    /// later checks and finally to true. For example, ReclassifyAsset with a view other than the
    /// two tested here is valid.
    /// </summary>
    public bool IsViewValid(MobileViews view)
    {
        if (WorkflowType == SecondaryWorkflowType.ReclassifyAsset)
        {
            // Resolved on every call, so a configuration change takes effect on the next validity
            // check.
            var deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

            if (view == MobileViews.SelectAssetProductCode)
            {
                // Offline and the initializable-code mode pick the product code directly, while
                // the two modes tested below go through asset family selection instead.
                return deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.Offline ||
                       deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedEnterInitializableProductCodes;
            }
            if (view == MobileViews.SecondarySelectAssetFamily)
            {
                return deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedGenerateProductCodes || deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedEnterProuductCodePerAssetFamilyAndCapacity;
            }
        }

        if (WorkflowType == SecondaryWorkflowType.ProductEntry && view == MobileViews.SelectProductQuantity)
        {
            var productEntryOptions = GetData<ProductEntryOptions>(WorkflowOptionsKey);
            var shouldShowNotScanned = productEntryOptions?.EntryMode.CanShipAndReturn() == true;
            var shouldShowMaxQuantity = productEntryOptions?.MaxItemQuantity > 1;
            // Service products never show quantity selection. With no options stored, both flags
            // end up false (null > 1 is false), so the view is skipped.
            return productEntryOptions?.Product?.ServiceProductCode == null && (shouldShowNotScanned || shouldShowMaxQuantity);
        }

        if (WorkflowType == SecondaryWorkflowType.ClassifyAsset)
        {
            var options = GetData<AssetClassificationOptions>(WorkflowOptionsKey);

            // Only SameAsLastAsset is decided here; other ClassifyAsset views fall through to the
            // default.
            if (view == MobileViews.SameAsLastAsset)
                return options?.LastAsset?.ProductCode != null;
        }

        if (WorkflowType == SecondaryWorkflowType.ClassifyDeliveryNotScannedOrHardGood && view == MobileViews.SelectNsHgProductCodeForDelivery)
        {
            // Once a line item has been stored under this key, product code selection for it is
            // skipped.
            if (GetData<OrderLineItem>("AssetClassification_LineItem") != null)
                return false;
        }

        if (WorkflowType == SecondaryWorkflowType.ClassifyDeliveryAsset)
        {
            var options = GetData<DeliveryAssetClassificationOptions>(WorkflowOptionsKey);

            if (view == MobileViews.SameAsLastAsset)
            {
                // Shown only when a previous asset with a product code exists and it is not a bulk
                // tank being blocked by DisallowBulkTanks.
                return options.LastAsset?.ProductCode != null && !(options.DisallowBulkTanks && options.LastAsset.ProductCode.IsBulkTank);
            }

            if (view == MobileViews.SelectLineItem)
            {
                var action = AppData.CurrentAction.CastAs<DeliveryAction>();
                var lineItems = action.GetSelectedOrderLineItems(GetLineItemsParameters.UnsortedAssetsOnly);
                var deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

                // In a branch transfer any returned line item makes the view valid; otherwise at
                // least one must pass IsSelectableLineItem.
                return lineItems != null && lineItems.Any(li => action.IsBranchTransfer || SecondaryWorkflow.IsSelectableLineItem(li, options.DisallowBulkTanks, action, deviceConfig));
            }

            if (view == MobileViews.DeliverySelectNotScannedLineItem)
            {
                var action = AppData.CurrentAction.CastAs<DeliveryAction>();
                var lineItems = action.GetSelectedOrderLineItems(GetLineItemsParameters.UnsortedAssetsOnly);
                var deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

                // Uses the same selectability rule as SelectLineItem.
                return lineItems != null && lineItems.Any(li => action.IsBranchTransfer || SecondaryWorkflow.IsSelectableLineItem(li, options.DisallowBulkTanks, action, deviceConfig));
            }

            if (view == MobileViews.SelectAssetProductCodeForDelivery)
                return GetData<OrderLineItem>("AssetClassification_LineItem")?.ProductCode == null;

            if (view == MobileViews.DeliveryClassificationDetails)
            {
                var deliveryAction = AppData.CurrentAction as DeliveryAction;
                var lineItem = GetData<OrderLineItem>("AssetClassification_LineItem");

                // A branch transfer whose line item already has both product code and owner flag
                // needs no details screen.
                if (deliveryAction != null && deliveryAction.IsBranchTransfer)
                    if (lineItem?.ProductCode != null && lineItem.OrderItemOwnerFlag != null)
                        return false;

                // The below test is to handle customers that allow the Last Asset to be populated on the PlaceTransaction or ClassifyAssets screens.
                // Usually, they are going to be a combination SPR+Customer based customer.
                if (HasCompleteClassificationData(lineItem, options))
                    return false;

                // A valid return temporary tag scan combined with known product code and owner
                // also skips details, even when the delivery direction is unknown.
                if (HasValidProductCodesAndOwner(lineItem) && options.HasValidReturnTemporaryTagScan)
                    return false;

                return true;
            }
        }

        if (WorkflowType == SecondaryWorkflowType.SecondaryAddNew && view == MobileViews.SecondarySelectProductCode)
        {
            // Product code selection is skipped only when the request already carries a valid code
            // and a ProductCode entry is also stored.
            if (GetData<SecondaryAddNewRequest>(WorkflowDataKey)?.ProductCode is {IsValid: true} && GetData<ProductCode>("ProductCode") != null)
                return false;
        }

        if (WorkflowType == SecondaryWorkflowType.SecondaryAddNew && view == MobileViews.SecondarySelectOwnedByHolder)
        {
            // A disabled owner/holder setting hides the view before ownership is read.
            if (IoC.Resolve<IDeviceConfigManager>().Current.OwnerHolderSetting == OwnedByCustomerType.Disabled)
                return false;

            var ownership = GetData<Ownership>(OwnershipDataKey);

            // Shown only for customer-owned ownership; a missing entry returns false.
            return ownership is {OwnershipTypeId: OwnershipTypes.CustomerOwned};
        }

        if (WorkflowType == SecondaryWorkflowType.AmendInventoryAddLineItem && (view == MobileViews.EnterLotQuantity || view == MobileViews.EnterProductCodeLotNumbers))
        {
            var nsProductCode = GetData<ProductCode>("NsProductCode");
            var hardGoodProductCode = GetData<HardGoodProductCode>("HardGoodProductCode");
            var lotNumberCaptureEnabled = GetData<bool>("LotNumberCaptureEnabled");

            // The not-scanned product code, when present, decides lot requirement; the hard good
            // is consulted only without it, and capture must be enabled either way.
            return (nsProductCode != null ? nsProductCode.IsLotNumberRequiredDuringDelivery : hardGoodProductCode?.IsLotNumberRequiredDuringDelivery == true) && lotNumberCaptureEnabled;
        }

        if (WorkflowType.In(SecondaryWorkflowType.MaintenanceWorkOrderEnterQuantity, SecondaryWorkflowType.MaintenanceAddHardGoods) && (view == MobileViews.EnterLotQuantity || view == MobileViews.EnterProductCodeLotNumbers))
        {
            var hardGoodProductCode = GetData<HardGoodProductCode>("HardGoodProductCode");
            var lotNumberCaptureEnabled = GetData<bool>("LotNumberCaptureEnabled");
            // Lots are captured only after a positive ship quantity is entered.
            var shipQuantityEntered = GetData<decimal>("ShipQuantity") > 0;

            return hardGoodProductCode?.IsLotNumberRequiredDuringMaintenanceWorkOrder == true && shipQuantityEntered && lotNumberCaptureEnabled;
        }

        if (WorkflowType.In(
                     SecondaryWorkflowType.DeliveryEnterQuantity,
                     SecondaryWorkflowType.DeliveryAddLineItem,
                     SecondaryWorkflowType.SelectProductAndQuantityForLoad,
                     SecondaryWorkflowType.SelectQuantityForLoad) &&
                 (view == MobileViews.EnterProductCodeLotNumbers || view == MobileViews.EnterLotQuantity))
        {
            // Service products never capture lot numbers.
            if (GetData<Product>("Product")?.ServiceProductCode != null)
                return false;

            var lotNumberCaptureEnabled = GetData<bool>("LotNumberCaptureEnabled");
            var hardGood = GetData<HardGoodProductCode>("HardGoodProductCode");
            var nsProdCode = GetData<ProductCode>("NsProductCode");
            var lotNumberRequired = false;

            // The current action type picks which phase flag applies; the first matching type
            // wins, and action types not listed leave lotNumberRequired false.
            if (AppData.CurrentAction as LoadTruckAction != null)
                lotNumberRequired = nsProdCode?.IsLotNumberRequiredDuringLoad ?? hardGood?.IsLotNumberRequiredDuringLoad ?? false;
            else if (AppData.CurrentAction as DeliveryAction != null)
                lotNumberRequired = IoC.Resolve<IDeviceConfigManager>().Current.IsPaperlessDeliveryFeatureEnabled && (nsProdCode?.IsLotNumberRequiredDuringDelivery ?? hardGood?.IsLotNumberRequiredDuringDelivery ?? false);
            else if (AppData.CurrentAction as BaseBranchTransferAction != null)
                lotNumberRequired = nsProdCode?.IsLotNumberRequiredDuringDelivery ?? hardGood?.IsLotNumberRequiredDuringDelivery ?? false;
            else if (AppData.CurrentAction as SortTripAction != null)
                lotNumberRequired = nsProdCode?.IsLotNumberRequiredDuringPick ?? hardGood?.IsLotNumberRequiredDuringPick ?? false;
            else if (AppData.CurrentAction as UnloadTruckAction != null)
                lotNumberRequired = nsProdCode?.IsLotNumberRequiredDuringUnload ?? hardGood?.IsLotNumberRequiredDuringUnload ?? false;

            var lotNumberRequiredAndEnabled = lotNumberRequired && lotNumberCaptureEnabled;
            // Both quantities must be positive, e.g. ship 2 with 1 not scanned qualifies, ship 2
            // with 0 not scanned does not.
            var shipQuantityEnteredWithRemainingNotScannedQuantity = GetData<decimal>("ShipQuantity") > 0 && GetData<decimal>("NotScannedQuantity") > 0;

            // Options of another type, or none, are replaced by a freshly constructed
            // SelectProductForLoadOptions. Example: lot required and enabled, ship quantity 0,
            // QuantityFromOtherLineItems 3 gives true.
            var options = GetData<IControllerOptions>(WorkflowOptionsKey) as SelectProductForLoadOptions ?? new SelectProductForLoadOptions();
            var quantityFromOtherLineItemsExists = (options.QuantityFromOtherLineItems ?? 0) > 0;

            return lotNumberRequiredAndEnabled && (shipQuantityEnteredWithRemainingNotScannedQuantity || quantityFromOtherLineItemsExists);
        }

        if (WorkflowType == SecondaryWorkflowType.DeliveryEnterQuantity && view == MobileViews.EnterNotScannedVolume)
        {
            var productEntryResult = GetData<ProductEntryResult>("ProductEntryResult");
            if (productEntryResult?.NotScannedEntryResult != null)
            {
                var options = GetData<DeliveryEnterQuantityOptions>(WorkflowOptionsKey);
                // Takes the first not-scanned asset that is shipped and has a quantity.
                var notScannedAssetEntry = productEntryResult.NotScannedEntryResult.Assets?.FirstOrDefault(r => r.IsShip && r.HasQuantity);

                if (notScannedAssetEntry?.IsShip == true)
                    return options?.VolumeRequired ?? notScannedAssetEntry.ProductCode.IsVolumeRequiredDuringDelivery;

                return false;
            }

            return false;
        }

        if (WorkflowType == SecondaryWorkflowType.DeliveryAddLineItem && view == MobileViews.DeliveryEnterQuantity)
        {
            if (GetData<Product>("Product")?.ServiceProductCode != null)
                return false;
        }

        if (WorkflowType == SecondaryWorkflowType.DeliveryAddLineItem && view == MobileViews.EnterNotScannedVolume)
        {
            var product = GetData<Product>("Product");

            if (product?.ServiceProductCode != null)
                return false;

            // Volume entry needs a product code, a positive ship quantity and a product that
            // requires volume during delivery.
            return product?.ProductCode != null && (GetData<decimal>("ShipQuantity") > 0 && product.ProductCode.IsVolumeRequiredDuringDelivery);
        }

        if (WorkflowType == SecondaryWorkflowType.DeliveryAddLineItem && view == MobileViews.EnterDeliveryServiceItemDetails)
        {
            // Service products get this details view in place of the quantity and volume views
            // above.
            return GetData<Product>("Product")?.ServiceProductCode != null;
        }

        if (WorkflowType == SecondaryWorkflowType.CollectReprintReason && view == MobileViews.EnterReprintReasonDetails)
        {
            // Extra detail is asked for only when the chosen reason is marked as Other; a missing
            // reason gives false.
            return GetData<LotLabelReprintReason>("LotLabelReprintReason")?.IsOtherReason ?? false;
        }

        if (WorkflowType == SecondaryWorkflowType.ManualAssetEntryViaKeyFields)
        {
            // The facade reads this workflow's data to expose serial number, entry type and
            // candidate assets.
            var secondaryWorkflowKeyFieldFacade = new SecondaryWorkflowKeyFieldFacade(this);
            
            if (view == MobileViews.ManualAssetEntryEnterKeyFields)
            {
                // Key fields are asked for only when the device configures them, a serial number
                // was entered, and entry was by serial number.
                return IoC.Resolve<IDeviceConfigManager>().Current.AddNewKeyFields.HasValue() &&
                       secondaryWorkflowKeyFieldFacade.CurrentSerialNumber.HasValue() &&
                       secondaryWorkflowKeyFieldFacade.AssetEntryType == AssetEntryType.SerialNumber;
            }

            if (view == MobileViews.ManualAssetEntryChooseAsset)
            {
                // The choose-asset view appears only when candidate assets were found.
                return secondaryWorkflowKeyFieldFacade.PossibleAssets.HasItems();
            }
        }

        return true;
    }

    /// <summary>
    /// Rejects null and non-asset line items. Empty assets are rejected unless the configuration
    /// allows empty delivery or the action is a branch transfer, and bulk tanks are rejected when
    /// disallowBulkTanks is set.
    /// </summary>
    private static bool IsSelectableLineItem(OrderLineItem lineItem, bool disallowBulkTanks, DeliveryAction deliveryAction, DeviceConfig deviceConfig)
    {
        if (lineItem?.IsAssetLineItem != true)
            return false;

        if (lineItem.ProductCode.IsEmpty && !deviceConfig.AllowDeliveryOfEmptyAssets && !deliveryAction.IsBranchTransfer)
            return false;

        return !((lineItem.ProductCode?.IsBulkTank ?? false) && disallowBulkTanks);
    }

    /// <summary>
    /// An unknown delivery direction always counts as incomplete, so the details view stays shown.
    /// </summary>
    private bool HasCompleteClassificationData(OrderLineItem lineItem, DeliveryAssetClassificationOptions options)
    {
        if (options.DeliveryDirectionUnknown)
            return false;

        return HasValidProductCodesAndOwner(lineItem);
    }

    /// <summary>
    /// Without a line item, the product code and owner flag are read from the data bag under the
    /// AssetClassification_ keys instead.
    /// </summary>
    private bool HasValidProductCodesAndOwner(OrderLineItem lineItem)
    {
        return lineItem != null
            ? lineItem.ProductCode != null && lineItem.OrderItemOwnerFlag != null
            : GetData<ProductCode>("AssetClassification_ProductCode") != null && GetData<OrderItemOwnerFlag>("AssetClassification_OwnerFlag") != null;
    }

    /// <summary>
    /// Delegates to the SetObject extension on the data bag; any view in the workflow sharing the
    /// key sees the value.
    /// </summary>
    public void SetData(string key, object value)
    {
        DataObjects.SetObject(key, value);
    }

    /// <summary>
    /// Delegates to the GetObject extension; the caller's T must match what was stored under the
    /// key.
    /// </summary>
    public T GetData<T>(string key)
    {
        return DataObjects.GetObject<T>(key);
    }
    
    /// <summary>
    /// Yields null when the workflow type has no registered title.
    /// </summary>
    public string ViewTitle => viewTitleDictionary.ContainsKey(WorkflowType) ? viewTitleDictionary[WorkflowType] : null;

    #endregion
}
