using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Base for actions that hand assets over to a customer (or take them back): the customer, the
/// order, the truck, the signature and the receipt. Everything is kept in action data, so it
/// survives crash recovery and deferred syncing.
/// </summary>
public abstract class BaseDeliveryAction : EnterAssetsAction, IShipAction, IReturnAction, ICollectSignatureAction, IActionSupportsDocumentEmail, IActionSupportsThermalPrinting, IActionWithReceipt, IPrintableAction
{
    public static class DataKey
    {
        /// <summary>
        /// The delivery (order) number as scanned or keyed in; the same slot as ActionDataType.OrderNumber.
        /// </summary>
        public static readonly ActionDataType.ActionDataIndex<ScannedItem> DeliveryNumber = ActionDataType.OrderNumber;
    }

    private const string OrderStateKey = "BaseDeliveryAction_Order";
    private const string KeyedInHolderStateKey = "BaseDeliveryAction_KeyedInHolder";
    private const string IsBranchTransferStateKey = "BaseDeliveryAction_IsBranchTransfer";
    private const string SignersNameStateKey = "BaseDeliveryAction_SignersName";
    private const string SignatureDataStateKey = "BaseDeliveryAction_SignatureData";
    private const string SignLaterStateKey = "BaseDeliveryAction_SignLater";
    private const string PrintedDateStateKey = "BaseDeliveryAction_PrintedDate";
    private const string ReceiptEmailStateKey = "BaseDeliveryAction_ReceiptEmail";
    private const string CachedFormattedPrintContentStateKey = "BaseDeliveryAction_CachedFormattedPrintContent";

    private readonly DeliveriesService deliveriesService;
    private readonly IEventTracker eventTracker;

    protected BaseDeliveryAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        deliveriesService = IoC.Resolve<DeliveriesService>();
        eventTracker = IoC.Resolve<IEventTracker>();
        DeviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    protected DeviceConfig DeviceConfig { get; }

    #region Customer, order and truck

    public Holder Holder
    {
        get => GetActionData(ActionDataType.Holder);
        set => SetActionData(ActionDataType.Holder, value);
    }

    /// <summary>
    /// True when the customer was typed in rather than chosen from the known customers.
    /// </summary>
    public bool KeyedInHolder
    {
        get => GetActionData<bool>(KeyedInHolderStateKey);
        set => SetActionData(KeyedInHolderStateKey, value);
    }

    public Order Order
    {
        get => GetActionData<Order>(OrderStateKey);
        set => SetActionData(OrderStateKey, value);
    }

    public Truck Truck
    {
        get => GetActionData(ActionDataType.Truck);
        set => SetActionData(ActionDataType.Truck, value);
    }

    /// <summary>
    /// Set when the chosen order is a transfer to another branch rather than a customer delivery.
    /// </summary>
    public new bool IsBranchTransfer
    {
        get => GetActionData<bool>(IsBranchTransferStateKey);
        set => SetActionData(IsBranchTransferStateKey, value);
    }

    /// <summary>
    /// Which directions the assets may be entered in.
    /// </summary>
    public virtual AssetEntryMode EntryMode => AssetEntryMode.ShipAndReturn;

    public decimal ShipCount => AllShippedItems.GetDisplayQuantityTotal();

    public string ShipCountString => ShipCount.Normalize();

    public decimal ReturnCount => AllReturnedItems.GetDisplayQuantityTotal();

    public string ReturnCountString => ReturnCount.Normalize();

    #endregion

    #region Signature

    public string SignersName
    {
        get => GetActionData<string>(SignersNameStateKey);
        set => SetActionData(SignersNameStateKey, value);
    }

    public SignatureData SignatureData
    {
        get => GetActionData<SignatureData>(SignatureDataStateKey);
        set => SetActionData(SignatureDataStateKey, value);
    }

    public bool HasSignature => SignatureData?.HasContent ?? false;

    /// <summary>
    /// The customer signs later; the record waits until it is signed.
    /// </summary>
    public bool SignLater
    {
        get => GetActionData<bool>(SignLaterStateKey);
        set => SetActionData(SignLaterStateKey, value);
    }

    public virtual bool SupportsSignLater => true;

    /// <summary>
    /// Signing later is offered only where signatures are collected at all.
    /// </summary>
    public bool ShouldShowSignLater => SupportsSignLater && DeviceConfig.HandoffSignatureFeature != FeatureTristateOptions.Hidden;

    #endregion

    #region Receipt

    public DateTime? PrintedDate
    {
        get => GetActionData<DateTime?>(PrintedDateStateKey);
        set => SetActionData(PrintedDateStateKey, value);
    }

    public string ReceiptEmail
    {
        get => GetActionData<string>(ReceiptEmailStateKey);
        set => SetActionData(ReceiptEmailStateKey, value);
    }

    public bool IsEmailReceiptEnabled => DeviceConfig.AllowEmailingDeliveryReceiptCopies;

    public bool IsEmailReceiptDisabled => !IsEmailReceiptEnabled;

    public bool IsThermalReceiptPrintingEnabled => DeviceConfig.PrintingDeliveryReceiptTemplate_V3.HasValue();

    public virtual bool SupportsHtmlReceipts => false;

    /// <summary>
    /// Only a delivery for a planned order can need a delivery counter.
    /// </summary>
    public virtual bool RequiresDeliveryCounter => false;

    public PrintJob[] GetThermalPrinterReceiptPrintJobs(PrinterLanguage language)
    {
        return IoC.Resolve<ThermalDeliveryReceiptService>().CreatePrintJobsFor(this, language);
    }

    /// <summary>
    /// The receipt content saved with the record, made once before the record is saved.
    /// </summary>
    public string CachedFormattedPrintContent
    {
        get => GetActionData<string>(CachedFormattedPrintContentStateKey);
        private set => SetActionData(CachedFormattedPrintContentStateKey, value);
    }

    /// <summary>
    /// The text-only receipt, or null when no receipt template is configured.
    /// </summary>
    protected virtual string CreateFormattedPrintContent()
    {
        return IsThermalReceiptPrintingEnabled
            ? IoC.Resolve<ThermalDeliveryReceiptService>().CreateTextOnlyDocumentFor(this)
            : null;
    }

    #endregion

    /// <summary>
    /// A failing receipt template is tracked instead of stopping the save; the record then goes
    /// without print content.
    /// </summary>
    public override void BeforeSave()
    {
        base.BeforeSave();

        try
        {
            CachedFormattedPrintContent = CreateFormattedPrintContent();
        }
        catch (Exception e)
        {
            eventTracker.TrackException(e);
        }
    }

    /// <summary>
    /// An order made on the device, or a delivery without an order, takes the truck the user works
    /// from when the record is saved.
    /// </summary>
    protected void UpdateTruckOnSave()
    {
        if (Order != null && !Order.IsManuallyEntered)
        {
            return;
        }

        var inventoryLocation = IoC.Resolve<IPreferencesManager>().AuthenticationSession?.InventoryLocation;
        if (inventoryLocation != null)
        {
            Truck = IoC.Resolve<TruckRepository>().GetTruck(inventoryLocation.TId) ?? Truck;
        }
    }

    /// <summary>
    /// A planned order is marked delivered on the device, so it leaves the list of open orders.
    /// </summary>
    protected void MarkOrderAsDelivered()
    {
        if (Order is { Id: > 0 })
        {
            IoC.Resolve<IOrderRepository>().MarkOrderAsDelivered(Order.Id);
        }
    }

    /// <summary>
    /// A delivery number taken from the device's reserved invoice numbers is used up.
    /// </summary>
    protected void ConsumeInvoiceFromRepository()
    {
        var deliveryNumber = GetActionData(DataKey.DeliveryNumber).TagValueOrDefault() ?? Order?.OrderNumber;
        if (DeviceConfig.EnableInvoiceRepository && deliveryNumber.HasValue())
        {
            IoC.Resolve<InvoiceRepository>().ConsumeInvoice(deliveryNumber);
        }
    }

    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        UpdateTruckOnSave();
        MarkOrderAsDelivered();
        ConsumeInvoiceFromRepository();

        await deliveriesService.CreateDelivery(this);
    }
}
