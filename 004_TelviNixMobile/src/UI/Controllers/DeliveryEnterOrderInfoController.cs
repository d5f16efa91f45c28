/*
 * Runs a modal screen where a delivery order is entered by hand or by scan (holder, order number,
 * optional trip, purchase order and a show-prices choice) and returns the result as a
 * DeliveryOrderInfo. InitializeAsync builds a DeliveryInfoComponentController whose callbacks,
 * together with the scan entry points further down, write the shared fields selectedHolder,
 * tripNumber and showPrices. Validate recomputes from that state whether Done is enabled.
 * InitializeInputs restores an earlier DeliveryOrderInfo into the component, Done builds a new
 * order from the current state, and Cancel closes the screen without a result.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions.Delivery;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class DeliveryEnterOrderInfoController
    : BaseModalController<IDeliveryEnterOrderInfoAdapter, DeliveryEnterOrderInfoController>, IDeliveryInfoWithTripController
{
    private readonly HolderRepository holderRepository;
    private readonly LocationRepository locationRepository;
    private readonly ValidDeliveryOrderNumberSpecification deliveryOrderNumberSpec;
    /// <summary>
    /// May be null, in which case nothing is restored and the component gets no starting order
    /// number.
    /// </summary>
    private readonly DeliveryOrderInfo initialDeliveryOrderInfo;
    private readonly DeviceConfig deviceConfig;
    private readonly IPreferencesManager preferencesManager;
    private DeliveryInfoComponentController componentController;
    private Holder selectedHolder;
    /// <summary>
    /// Stored only to be passed back unchanged in the result built by Done.
    /// </summary>
    private bool isHolderKeyedIn;
    private string tripNumber;
    /// <summary>
    /// The user's own choice; Done combines it with the device setting, so a Required setting
    /// forces prices on whatever this holds.
    /// </summary>
    private bool showPrices;

    public DeliveryEnterOrderInfoController(IDeliveryEnterOrderInfoAdapter adapter,
        DeliveryOrderInfo initialDeliveryOrderInfo)
        : base(adapter)
    {
        holderRepository = IoC.Resolve<HolderRepository>();
        locationRepository = IoC.Resolve<LocationRepository>();
        deliveryOrderNumberSpec = IoC.Resolve<ValidDeliveryOrderNumberSpecification>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        this.initialDeliveryOrderInfo = initialDeliveryOrderInfo;
    }

    public static void Create(IDeliveryEnterOrderInfoAdapter adapter, DeliveryOrderInfo deliveryOrderInfo)
    {
        Activator.CreateInstance(typeof(DeliveryEnterOrderInfoController), adapter, deliveryOrderInfo);
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        await base.InitializeAsync();
        Adapter.ViewTitle = LocalizableStrings.ViewTitleManualOrderEntry;

        // The trip row shows unless the setting is Hidden and is mandatory only when it is
        // Required. The price toggle is visible only when price display is Optional. The invoice
        // repository is used only when both of its device flags are set.
        componentController = new DeliveryInfoComponentController(
            Adapter.DeliveryInfoComponent,
            Adapter,
            this,
            new DeliveryInfoOptions
            {
                HolderSelected = (holder, keyedIn) =>
                {
                    selectedHolder = holder;
                    isHolderKeyedIn = keyedIn;
                    Validate();
                },
                OrderNumberChanged = s => { Validate(); },
                UseInvoiceRepository = deviceConfig.EnableInvoiceRepository &&
                                       deviceConfig.UseInvoiceRepositoryInPaperlessDeliveryWhenNotInList,
                OrderNumber = initialDeliveryOrderInfo?.Order?.OrderNumber,
                ShowTrip = deviceConfig.HandoffCollectTripNumber != FeatureTristateOptions.Hidden,
                IsTripRequired = deviceConfig.HandoffCollectTripNumber == FeatureTristateOptions.Required,
                TripSelected = TripSelected,
                IsShowPricesVisible = deviceConfig.ShowProductPricesForAdHocPodDeliveries == FeatureTristateOptions.Optional,
                ShowPricesChanged = ShowPricesChanged,
            });
        componentController.Initialize();

        // Must come after the component is built, because restoring writes into
        // componentController and its rows.
        InitializeInputs();

        // Done starts disabled and is re-enabled by the Validate below only if the restored inputs
        // already satisfy every check.
        Adapter.EnableDone = false;
        Adapter.Done = Done;
        Adapter.Cancel = Cancel;

        Validate();
    }

    private void InitializeInputs()
    {
        // Skips restoring saved entries when there is nothing to restore.
        if (initialDeliveryOrderInfo == null)
        {
            return;
        }

        selectedHolder = initialDeliveryOrderInfo.Holder;
        isHolderKeyedIn = initialDeliveryOrderInfo.IsHolderKeyedIn;

        // A saved trip is ignored for the result when trips are Hidden, although its text is still
        // shown in the trip row below.
        if (deviceConfig.HandoffCollectTripNumber != FeatureTristateOptions.Hidden)
        {
            tripNumber = initialDeliveryOrderInfo.TripNumber;
        }

        // A saved DeliveryOrderInfo with no Order gives false here, so prices start off.
        showPrices = initialDeliveryOrderInfo.Order?.IsPricingRequired ?? false;
        componentController.ShowPrices = showPrices;

        componentController.CustomerSearchRow.DisplayText = initialDeliveryOrderInfo.Holder?.DisplayName;
        // The entry method is kept, so IsOrderNumberKeyedIn comes out the same when Done builds
        // the result again. Without a saved order number the component keeps its own, such as the
        // next number of the invoice stock.
        if (initialDeliveryOrderInfo.Order?.OrderNumber.HasValue() ?? false)
        {
            componentController.OrderNumber = ScannedItem.WithTag(
                initialDeliveryOrderInfo.Order.OrderNumber,
                initialDeliveryOrderInfo.IsOrderNumberKeyedIn ? EntryMethod.Manual : EntryMethod.Scanned);
        }
        componentController.PurchaseOrder = initialDeliveryOrderInfo.PurchaseOrderNumber;
        componentController.TripSearchRow.DisplayText = initialDeliveryOrderInfo.TripNumber;
    }

    private void TripSelected(OrderTrip trip, bool keyedIn)
    {
        tripNumber = trip?.TripNumber;
        Validate();
    }

    private void ShowPricesChanged(bool newValue)
    {
        showPrices = newValue;
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await componentController.OnHardwareScan(value, tagType);
        Validate();
    }

    private void Done()
    {
        // Example: if the user left prices off but the setting is Required, this is true, and
        // price adjustment then follows AllowPriceAdjustmentsDuringAdHocDeliveries.
        var showPricesRequired = showPrices ||
                                 deviceConfig.ShowProductPricesForAdHocPodDeliveries ==
                                 FeatureTristateOptions.Required;
        // Falls back to location 0 when there is no preferences manager, session or default
        // location.
        var deliverFromLocationId = preferencesManager?.AuthenticationSession?.DefaultLocationTId ?? 0;
        Adapter.DismissKeyboard();
        // The order is a BranchTransfer when the holder's MId matches a location's delivery id,
        // and a Delivery otherwise. The order number is taken from the component's tag, so a null
        // tag gives a null number.
        Adapter.SuccessAndDismiss(new DeliveryOrderInfo
        {
            Order = new Order
            {
                HolderId = selectedHolder.TId,
                HolderStr = selectedHolder.MId,
                HolderName = selectedHolder.Name,
                OrderNumber = componentController.OrderNumber?.Tag?.Value,
                DocumentType = IsBranch(selectedHolder.MId) ? DocumentTypes.BranchTransfer : DocumentTypes.Delivery,
                IsPricingRequired = showPricesRequired,
                IsPriceAdjustmentAllowed = showPricesRequired && deviceConfig.AllowPriceAdjustmentsDuringAdHocDeliveries,
                TripNumber = tripNumber,
                DeliverFromLocationId = deliverFromLocationId
            },
            Holder = selectedHolder,
            IsHolderKeyedIn = isHolderKeyedIn,
            IsOrderNumberKeyedIn = componentController.OrderNumber?.Tag?.EntryMethod == EntryMethod.Manual,
            PurchaseOrderNumber = componentController.PurchaseOrder,
            TripNumber = tripNumber,
        });
    }

    /// <summary>
    /// A holder counts as a branch only if a location is registered under that string as its
    /// delivery id.
    /// </summary>
    private bool IsBranch(string holderStr)
    {
        return locationRepository.GetByDeliveryId(holderStr) != null;
    }

    private void Validate()
    {
        // Done needs a selected holder and a non-empty order number that passes the specification.
        // When trips are Required it also needs a trip. Example: with trips Required and
        // tripNumber null, Done stays disabled. A null OrderNumber is handled by TagValueOrDefault
        // and by substituting ScannedItem.Empty().
        Adapter.EnableDone = selectedHolder != null
                             && componentController.OrderNumber.TagValueOrDefault().HasValue()
                             && deliveryOrderNumberSpec.IsSatisfiedBy(
                                 componentController.OrderNumber ?? ScannedItem.Empty())
                             && (deviceConfig.HandoffCollectTripNumber !=
                                     FeatureTristateOptions.Required ||
                                 tripNumber.HasValue());
    }

    private void Cancel()
    {
        Adapter.DismissKeyboard();
        Adapter.CancelAndDismiss();
    }

    public Task SetHolderFromScan(string holderStr)
    {
        // Looks the scanned string up as either a holder string or a delivery id.
        selectedHolder = holderRepository.GetByHolderStrOrDeliveryId(holderStr);
        // When existing recipients are not required, an unknown value becomes a new Holder
        // carrying only MId, so Done sends that MId with default TId and a null name.
        if (selectedHolder == null && !deviceConfig.RequireExistingRecipientsForDeliveries)
        {
            selectedHolder = new Holder { MId = holderStr };
        }

        // Reached only when recipients must exist and the lookup failed: the user gets a toast and
        // a failure cue, and the holder stays null.
        if (selectedHolder == null)
        {
            ((IAdapter)Adapter).ShowToast(LocalizableStrings.InvalidCustomerErrorMessage);
            NotifyUser(false);
            return Task.CompletedTask;
        }

        // Shows the holder's FullName and falls back to the raw scanned string when that is null.
        componentController.CustomerSearchRow.DisplayText = selectedHolder?.FullName ?? holderStr;

        Validate();

        return Task.CompletedTask;
    }

    public void SetOrderNumberFromScan(string orderNumber)
    {
        // Tagged as scanned, so Done reports IsOrderNumberKeyedIn as false for this number.
        componentController.OrderNumber = ScannedItem.WithTag(orderNumber, EntryMethod.Scanned);
    }

    public void SetTripFromScan(string scannedTripNumber)
    {
        // Taken as-is, with no lookup, and shown in the trip row.
        tripNumber = scannedTripNumber;
        componentController.TripSearchRow.DisplayText = scannedTripNumber;

        Validate();
    }

    public void ShowNotification(bool success)
    {
        NotifyUser(success);
    }

    public async Task ShowUnknownTagErrorMessage(string message)
    {
        // Plays the failure cue before waiting on the error dialog.
        NotifyUser(false);
        await ((IAdapter)Adapter).ShowErrorMessageAsync(message, LocalizableStrings.UnknownTagTitle);
    }

    public void ShowMenu(string title, List<MenuOption> options)
    {
        // Plays a selection sound before the menu opens.
        Adapter.PlaySound(Sound.SelectionNeeded);
        Adapter.ShowMenu(title, options);
    }
}
