/*
 * Defines the contract for a workflow action, plus narrower interfaces that add abilities such as
 * printing, email receipts, trips, delivery selection, audits and order creation. IAction holds
 * the workflow steps and step checks, the entered items by kind, action data keyed by a string or
 * a typed index, dynamic form values, validation and completion. Most ability interfaces extend
 * IAction or IPersistedAction, so code can type-check an action and then use the extra members. A
 * few, such as IActionWithReasonCode, IActionNavigator and IRecoverableAction, stand alone. Some
 * enums hold sort, grouping and hard-good split options.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Core.ProductCodeGeneration;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Actions
{
    public interface IAction
    {
        ServerConfiguration ServerConfig { get; }
        IGeolocationService GeolocationService { get; }
        WorkflowStep CurrentStep { get; }
        IList<WorkflowStep> WorkflowSteps { get; }
        /// <summary>
        /// ActionId, Started and UserId can be set from outside. Finished and Effective are
        /// read-only and left to the implementation.
        /// </summary>
        int ActionId { get; set; }
        string ActionName { get; }
        /// <summary>
        /// This is write-only and ActionName has no setter, so how an override reaches the shown
        /// name depends on the implementation.
        /// </summary>
        string OverrideActionName { set; }
        ActionSubType SubType { get; }
        bool IsBranchTransfer { get; }
        DateTime Started { get; set; }
        DateTime Finished { get; }
        DateTime Effective { get; }
        bool PerformedSecondaryAction { set; }
        bool ScanScreenShown { get; set; }
        int UserId { get; set; }
        string UserDisplayName { get; }
        bool LastViewMenuLabelIsSave { get; }
        /// <summary>
        /// Collections are exposed as IEnumerable, so callers change entries through the Add,
        /// AddToHead, Remove, Set and Clear methods below, not by casting. Containers have no such
        /// methods on this interface.
        /// </summary>
        IEnumerable<AssetEntry> Assets { get; }
        IEnumerable<NotScannedAssetEntry> NotScannedAssets { get; }
        IEnumerable<HardGoodEntry> HardGoods { get; }
        IEnumerable<ContainerEntry> Containers { get; }
        /// <summary>
        /// AllAssets and AllEnteredItems use the shared IAssetEntry and IEnteredItem types, for
        /// code that treats entries of different kinds alike.
        /// </summary>
        IEnumerable<IAssetEntry> AllAssets { get; }
        IEnumerable<IEnteredItem> AllEnteredItems { get; }
        /// <summary>
        /// These counts are strings, not ints. Parse them before comparing them or doing
        /// arithmetic.
        /// </summary>
        string AllAssetsCount { get; }
        string AllEnteredItemsCount { get; }
        bool HasEnteredItems { get; }
        bool HasAssets { get; }
        IEnumerable<Geolocation> Geolocations { get; }
        /// <summary>
        /// Values are stored as object. GetOption&lt;T&gt; reads one back as T by key; a missing
        /// key or a mismatched type behaves however the implementation decides.
        /// </summary>
        IDictionary<string, object> Options { get; }
        /// <summary>
        /// There are separate allowed lists for general use and for returns. Both are mutable List
        /// instances that callers can change.
        /// </summary>
        List<TemporaryTagType> TemporaryTagTypesAllowed { get; }
        List<TemporaryTagType> TemporaryTagTypesAllowedForReturns { get; }
        TemporaryTagType TemporaryTypeTagScanned { get; set; }

        T GetOption<T>(string key);

        /// <summary>
        /// Action data has two key styles. With a plain string, the caller picks T. With
        /// ActionDataType.ActionDataIndex&lt;T&gt;, T is fixed at compile time, so a typed Set and
        /// Get through the same index agree on the type.
        /// </summary>
        T GetActionData<T>(string key);
        T GetActionData<T>(ActionDataType.ActionDataIndex<T> dataType);
        /// <summary>
        /// Returns void despite its name, so read the value afterwards with GetActionData. It takes
        /// a Func&lt;object&gt; rather than a value.
        /// </summary>
        void GetActionDataAndInitializeIfNotSet(string key, Func<object> getValue);
        void SetActionData(string key, object value);
        void SetActionData<T>(ActionDataType.ActionDataIndex<T> dataType, T value);
        /// <summary>
        /// The presence check and removal take only string keys; they have no typed-index
        /// overloads.
        /// </summary>
        bool HasActionData(string key);
        void RemoveActionData(string key);
        /// <summary>
        /// Ad hoc values are the ones RemoveAdHocDynamicFormData clears.
        /// </summary>
        void SetDynamicFormFieldValue(DynamicFormField field, bool shouldSetKeyFieldValue, bool isAdHocField = false);
        /// <summary>
        /// Lookups by form field id also accept an optional custom asset info type id. The two
        /// GetFirst methods and the two members after them search by custom asset info type id
        /// alone.
        /// </summary>
        string GetDynamicFormFieldValue(int formFieldId, int? customAssetInfoTypeId = null);
        DynamicFormFieldValue GetDynamicFormField(int formFieldId, int? customAssetInfoTypeId = null);
        DynamicFormFieldValue GetFirstDynamicFormField(int customAssetInfoTypeId);
        DynamicFormFieldValue GetFirstDynamicFormFieldThatHasBeenSetFor(int customAssetInfoTypeId);
        string GetCustomAssetInfoValueFromDynamicFormByType(int customAssetInfoTypeId);
        bool HasDynamicFormValueFor(int customAssetInfoTypeId);
        void RemoveAdHocDynamicFormData();

        /// <summary>
        /// Each check takes a WorkflowStep, such as CurrentStep or an entry of WorkflowSteps.
        /// </summary>
        bool IsLastView(WorkflowStep step);
        bool IsFirstView(WorkflowStep step);
        bool CanNavigateTo(WorkflowStep step);
        /// <summary>
        /// The cancel and save checks are async and take the action adapter, so an implementation
        /// can work with the screen before it answers true or false.
        /// </summary>
        Task<bool> ValidateCancel(IActionAdapter adapter);
        Task<bool> ValidateSave(IActionAdapter adapter);

        void AddAsset(AssetEntry asset);
        void AddAssetToHead(AssetEntry asset);
        void RemoveAsset(AssetEntry asset);
        void SetAssets(IEnumerable<AssetEntry> assets);
        void ClearAssets();
        void AddNotScannedAsset(NotScannedAssetEntry asset);
        void AddNotScannedAssetToHead(NotScannedAssetEntry asset);
        void RemoveNotScannedAsset(NotScannedAssetEntry asset);
        void SetNotScannedAssets(IEnumerable<NotScannedAssetEntry> assets);
        void ClearNotScannedAssets();
        void AddHardGood(HardGoodEntry hardGood);
        void AddHardGoodToHead(HardGoodEntry hardGood);
        void RemoveHardGood(HardGoodEntry hardGood);
        void SetHardGoods(IEnumerable<HardGoodEntry> hardGoods);
        /// <summary>
        /// Service items can be added, removed and replaced, but this interface has no property
        /// that reads them back. Neither hard goods nor service items have a Clear method.
        /// </summary>
        void AddServiceItem(ServiceItemEntry serviceItem);
        void AddServiceItemToHead(ServiceItemEntry serviceItem);
        void RemoveServiceItem(ServiceItemEntry serviceItem);
        void SetServiceItems(IEnumerable<ServiceItemEntry> serviceItems);

        /// <summary>
        /// Receives the authentication session and the server configuration for completion work.
        /// </summary>
        Task OnCompleted(AuthenticationSession authenticationSession, ServerConfiguration serverConfiguration);
        /// <summary>
        /// Nullable, so an action can report that there is no completion sound.
        /// </summary>
        Sound? CompletedSound { get; }
        string CompletedMessage { get; }
        /// <summary>
        /// Gets the other assets already on the action, so a check can compare the new entry
        /// against them.
        /// </summary>
        Task<ValidationResult> AssetEntryIsValidForAction(AssetEntry assetEntry, IEnumerable<AssetEntry> otherAssetsOnAction, IAdapter adapter);
        /// <summary>
        /// Works from a raw tag and serial number rather than an AssetEntry, along with the other
        /// pending assets.
        /// </summary>
        Task<ValidationResult> ShouldResolveAsset(string tag, string serialNumber, IEnumerable<AssetEntry> otherPendingAssets, IAdapter adapter);

        int GetNonContainerNotScannedQuantityFor(int productCodeId);
        RecordCorrelation GetRecordCorrelationFor(RecordCorrelationType type);
        /// <summary>
        /// GetRecordCorrelationFor reads a correlation back by its RecordCorrelationType.
        /// </summary>
        void AddOrUpdateRecordCorrelation(RecordCorrelation recordCorrelation);
        /// <summary>
        /// The ints are custom asset info type ids, the same kind the dynamic form lookups above
        /// take.
        /// </summary>
        void ClearDynamicFormFieldValuesForCustomInfoTypes(IEnumerable<int> select);

        bool SaveStateIfChanged(string key);
    }

    /// <summary>
    /// Not an IAction. It exposes a single Transfer delegate for callers to await.
    /// </summary>
    public interface IActionNavigator
    {
        Func<Task> Transfer { get; }
    }

    public interface IActionSupportsDocumentEmail : IAction
    {
        Holder Holder { get; }
        string ReceiptEmail { get; set; }
        /// <summary>
        /// Enabled and disabled are two separate properties. Nothing on this interface makes one
        /// the negation of the other.
        /// </summary>
        bool IsEmailReceiptEnabled { get; }
        bool IsEmailReceiptDisabled { get; }
    }

    /// <summary>
    /// Extends the thermal printing contract, so an action that supports HTML printing must also
    /// supply thermal print jobs.
    /// </summary>
    public interface IActionSupportsHtmlAndThermalPrinting : IActionSupportsThermalPrinting
    {
        string GetHtmlDocument();
        bool HtmlTemplateHasValue { get; }
    }

    public interface IActionSupportsThermalPrinting : IAction
    {
        /// <summary>
        /// Returns an array of print jobs for the given printer language.
        /// </summary>
        PrintJob[] GetThermalPrinterReceiptPrintJobs(PrinterLanguage language);
        bool IsThermalReceiptPrintingEnabled { get; }
        /// <summary>
        /// Nullable and settable, so a caller can record a print date or clear it.
        /// </summary>
        DateTime? PrintedDate { get; set; }
        bool RequiresDeliveryCounter { get; }
    }

    public interface IActionWithDeliverySelection : IAction
    {
        bool ShowDeferredActionsWarning { get; }
        List<IDeliverySummary> EligibleDeliveries { get; }
        /// <summary>
        /// EligibleDeliveries is read-only and SelectedDeliveries can be set.
        /// ValidateDeliverySelection checks one candidate and runs synchronously.
        /// </summary>
        List<IDeliverySummary> SelectedDeliveries { get; set; }
        bool AllowMultipleDeliverySelections { get; }
        ValidationResult ValidateDeliverySelection(IDeliverySummary deliveryAction);
        MessageWithDetails Instructions { get; }
    }

    /// <summary>
    /// Does not extend IAction, so an action must be type-checked before its ReasonCode is used.
    /// </summary>
    public interface IActionWithReasonCode
    {
        int CustomAssetInfoOptionsTypeId { get; }
        CustomAssetInfoOption ReasonCode { get; set; }
    }

    public enum PodSortOptions
    {
        /// <summary>
        /// Default is 2, not 0, so default(PodSortOptions), and so any unset field of this type, is
        /// None rather than Default.
        /// </summary>
        None = 0,
        Distance = 1,
        Default = 2
    }

    public enum SortTripGroupingMode
    {
        /// <summary>
        /// Numbering starts at 1, so default(SortTripGroupingMode) is 0, which matches no member.
        /// </summary>
        ByProductCode = 1,
        ByOrder = 2
    }

    public enum SortTripSplitHardGoodsMode
    {
        /// <summary>
        /// Two names share 0, so formatting the value as text can give either name. Compare values,
        /// not strings.
        /// </summary>
        HardGoodsCombined = 0,
        /// <summary>
        /// Same value as HardGoodsCombined; both names are in use.
        /// </summary>
        CombineHardGoods = HardGoodsCombined,
        HardGoodsSplit = 1
    }

    public interface IActionWithTrip : IAction
    {
        /// <summary>
        /// TripNumber is read-only, while Trip beside it can be set.
        /// </summary>
        string TripNumber { get; }
        Trip Trip { get; set; }
    }

    public interface IAddNewAction : IAction
    {
        AssetEntry PrimaryAsset { get; }
    }

    public interface IAddNewItemAction : IAction
    {
        bool ValidatesTagOnline { get; }
        bool AllowManualInputForSerialNumber { get; }
        bool UseContainerTerms { get; }
    }

    public interface IAssignsFullProductCodes : IAction
    {
        AssetFamily AssetFamily { get; }
        List<ProductCodeMapValue> ProductCodeMap { get; }
        FullProductCodeAssignmentOptions FullProductCodeAssignmentOptions { get; }
    }

    /// <summary>
    /// Extends IEnterAssetsAction, so every audit action is also an IPersistedAction.
    /// </summary>
    public interface IAuditAction : IEnterAssetsAction
    {
        IAuditStatusInfo AuditStatusInfo { get; }
        /// <summary>
        /// There are three separate not-scanned checks: one per product code, one for the whole
        /// action, and a ban for fully tracked products.
        /// </summary>
        bool IsNotScannedEntryAllowedForProductCodeOnAction(ProductCode productCode);
        bool IsNotScannedEntryAllowedOnAction { get; }
        bool IsNotScannedEntryProhibitedBecauseProductIsFullyTracked(ProductCode productCode);
        bool IsProductCodeInvalidForAudit(int productCodeId);
        /// <summary>
        /// Async and returns a bool. Like the other async checks, it takes the adapter.
        /// </summary>
        Task<bool> UpdateAuditStatusInfo(IAdapter adapter);
        IEnumerable<AuditLineItem> GetOrderedLineItems();
    }

    public interface ICollectSignatureAction : IAction
    {
        SignatureData SignatureData { get; set; }
        bool SignLater { get; }
    }

    /// <summary>
    /// Combines three persisted-action interfaces. It repeats SaveAsync, OrderItems, CanNavigateTo,
    /// ShipCountString and ReturnCountString with the same signatures, and one public member on an
    /// implementing class satisfies each pair.
    /// </summary>
    public interface ICreateOrderAction : IOrderItemAction, IShipAction, IReturnAction
    {
        OrderType OrderType { get; set; }
        List<OrderItem> OrderItems { get; set; }
        Holder Holder { get; set; }
        DateTime? PlannedDeliveryDate { get; set; }
        DateTime? RequestedDeliverByDate { get; set; }
        string PurchaseOrderNumber { get; set; }
        string Notes { get; set; }
        string Priority { get; set; }

        /// <summary>
        /// Kept separate from Holder; both can be set.
        /// </summary>
        Holder ReturnAllHolder { get; set; }

        Task SaveAsync(ServerConfiguration serverConfig);
        bool CanNavigateTo(WorkflowStep step);

        string ShipCountString { get; }
        string ReturnCountString { get; }
        bool IsFollowOnTrackingAction { get; }

        int? OriginLocationId { get; set; }
        string NotificationEmailTo { get; set; }
    }

    /// <summary>
    /// Not an IAction, so an action must be type-checked before this is used.
    /// </summary>
    public interface ICustomizeEnteredItems
    {
        Controllers.EnteredItemFormatter EnteredItemFormatter { get; }
    }

    /// <summary>
    /// A read-only view of a delivery. It gives Effective both as a DateTime and as the
    /// LocalEffectiveDate string, along with its entries by kind.
    /// </summary>
    public interface IDeliverySummary
    {
        string ControlStr { get; }
        string PurchaseOrder { get; }
        string LocalEffectiveDate { get; }
        DateTime Effective { get; }
        string OrderHolderName { get; }
        Holder Holder { get; }
        string ShipCountString { get; }
        string ReturnCountString { get; }
        bool IsPricingRequired { get; }
        bool CanShip { get; }
        List<OrderLineItem> OrderLineItems { get; }
        DateTime? PrintedDate { get; }

        IEnumerable<AssetEntry> Assets { get; }
        IEnumerable<HardGoodEntry> HardGoods { get; }
        IEnumerable<NotScannedAssetEntry> NotScannedAssets { get; }
    }

    public interface IEnterAssetsAction : IPersistedAction
    {
        /// <summary>
        /// Each tuple pairs a string with an async handler that gets the action adapter and the
        /// enter-assets controller.
        /// </summary>
        IEnumerable<ValueTuple<string, Func<IActionAdapter, Controllers.EnterAssetsComponentController, Task>>> AdditionalMenuItems { get; }
        bool CanContinueFromEnterAssets { get; }
        Controllers.Options.EnterAssetsOptions EnterAssetsOptions { get; }
    }

    public interface IEnterContainerAction : IAction
    {
        ContainerEntry Container { get; set; }
    }

    public interface IHasFillByMethod : IAction
    {
        string GetFillByMethod();
    }

    /// <summary>
    /// Reason codes are kept either per ProductCode or per HardGoodProductCode, through matching
    /// overloads.
    /// </summary>
    public interface IItemsNotMatchingAction : IAction
    {
        DifferenceReasonCode GetReasonCode(ProductCode productCode);
        DifferenceReasonCode GetReasonCode(HardGoodProductCode hardGoodProductCode);
        void AddReasonCode(ProductCode productCode, DifferenceReasonCode reasonCode);
        void AddReasonCode(HardGoodProductCode hardGoodProductCode, DifferenceReasonCode reasonCode);
    }

    public interface IMaintenanceIntakeAction : IPersistedAction
    {
        Holder Holder { get; set; }
        string Notes { get; set; }
        List<ServiceProductCode> ServiceProductCodes { get; set; }
    }

    public interface IOrderItemAction : IPersistedAction
    {
        List<OrderItem> OrderItems { get; set; }
    }

    public interface IPackAction : IAddNewAction
    {
        AssetFamily AssetFamily { get; }
    }

    /// <summary>
    /// BeforeSave is synchronous and takes no arguments. SaveAsync takes the server configuration,
    /// and Store also takes the authentication session.
    /// </summary>
    public interface IPersistedAction : IAction
    {
        bool IsSaved { get; }
        Task SaveAsync(ServerConfiguration serverConfig);
        Task Store(AuthenticationSession authSession, ServerConfiguration serverConfig);
        void BeforeSave();
    }

    public interface IRackInfoAction : IAction
    {
        Rack Rack { get; set; }
        AssetFamily AssetFamily { get; set; }
    }

    public interface IRecordMaterialsAction : IAction
    {
        List<RecordMaterials> RecordMaterials { get; set; }
    }

    /// <summary>
    /// Not an IAction. It holds a data version number plus the app version strings recorded at
    /// creation and at save.
    /// </summary>
    public interface IRecoverableAction
    {
        int DataVersion { get; set; }
        string AppVersionOnCreate { get; set; }
        string AppVersionOnSave { get; set; }
    }

    public interface IReturnAction : IPersistedAction
    {
        string ReturnCountString { get; }
    }

    /// <summary>
    /// TOrder must derive from BaseOrder. GetLineItems takes an order as a parameter, so it can
    /// read an order other than the Order property.
    /// </summary>
    public interface ISelectTripOrderAction<TOrder> : IPersistedAction where TOrder : BaseOrder
    {
        string LocationLabel { get; }
        IEnumerable<OrderLineItem> GetLineItems(TOrder order);
        TOrder Order { get; set; }
        bool HasPlannedOrder { get; }
    }

    public interface IShipAction : IPersistedAction
    {
        string ShipCountString { get; }
    }

    public interface ISupportWorkOrderPrioritiesAction : IAction
    {
        ServerProductCode SelectedProductCode { get; set; }
        List<WorkOrderInfo> WorkOrders { get; set; }
    }
}
