/*
 * Runs a modal form where the user chooses a holder, enters or scans a maintenance work order
 * number, and can add a purchase order, a trip number and a price setting; Done returns these as a
 * MaintenanceWorkOrderInfo. InitializeAsync builds a MaintenanceOrderInfoComponentController whose
 * callbacks write the holder, trip and price choice into this controller's fields and call
 * Validate. It then restores any initial info into those fields and into the component. The scan
 * methods of IMaintenanceInfoController update the same fields or the component's values. Validate
 * gates the Done button on them, and Done reads them together with the component's current values.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class MaintenanceEnterOrderInfoController : BaseModalController<IMaintenanceEnterOrderInfoAdapter, MaintenanceEnterOrderInfoController>, IMaintenanceInfoController
    {
        private readonly HolderRepository holderRepository;
        private readonly ValidMaintenanceWorkOrderNumberSpecification maintenanceWorkOrderNumberSpec;
        private readonly MaintenanceWorkOrderInfo initialMaintenanceOrderInfo;
        private readonly DeviceConfig deviceConfig;
        private MaintenanceOrderInfoComponentController componentController;
        /// <summary>
        /// Set by the component callback, by InitializeInputs or by SetHolderFromScan. Done reads
        /// its members with no null check, and Validate keeps Done disabled while it is null.
        /// </summary>
        private Holder selectedHolder;
        private bool isHolderKeyedIn;
        /// <summary>
        /// Validate checks this only when the device config marks the trip as Required. With Hidden
        /// it is not restored from the initial info, but SetTripFromScan can still set it.
        /// </summary>
        private string tripNumber;
        private bool showPrices;

        public MaintenanceEnterOrderInfoController(IMaintenanceEnterOrderInfoAdapter adapter, MaintenanceWorkOrderInfo initialMaintenanceOrderInfo) : base(adapter)
        {
            holderRepository = IoC.Resolve<HolderRepository>();
            maintenanceWorkOrderNumberSpec = IoC.Resolve<ValidMaintenanceWorkOrderNumberSpecification>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            this.initialMaintenanceOrderInfo = initialMaintenanceOrderInfo;
        }

        public static void Create(IMaintenanceEnterOrderInfoAdapter adapter, MaintenanceWorkOrderInfo maintenanceWorkOrderInfo) => new MaintenanceEnterOrderInfoController(adapter, maintenanceWorkOrderInfo);

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            await base.InitializeAsync();
            Adapter.ViewTitle = LocalizableStrings.ViewTitleManualOrderEntry;
            // The trip tristate becomes two flags: anything but Hidden shows the trip row, and
            // Required makes it mandatory. The price toggle is shown only for Optional, because
            // Required forces pricing in Done anyway.
            componentController = new MaintenanceOrderInfoComponentController(Adapter.MaintenanceInfoComponent, Adapter, this, new MaintenanceInfoOptions()
            {
                HolderSelected = (holder, keyedIn) =>
                {
                    selectedHolder = holder;
                    isHolderKeyedIn = keyedIn;
                    Validate();
                },
                MaintenanceWorkOrderNumberChanged = scannedItem => Validate(),
                MaintenanceWorkOrderNumber = initialMaintenanceOrderInfo?.Order?.OrderNumber,
                UseInvoiceRepository = deviceConfig.EnableInvoiceRepository && deviceConfig.UseInvoiceRepositoryForMaintenanceWorkOrders,
                ShowTrip = deviceConfig.HandoffCollectTripNumberMaintenanceWorkOrders != FeatureTristateOptions.Hidden,
                IsTripRequired = deviceConfig.HandoffCollectTripNumberMaintenanceWorkOrders == FeatureTristateOptions.Required,
                TripSelected = TripSelected,
                IsShowPricesVisible = deviceConfig.ShowProductPricesForMaintenanceWorkOrders == FeatureTristateOptions.Optional,
                ShowPricesChanged = ShowPricesChanged
            });
            // The component has to exist before InitializeInputs, because that method writes into
            // its rows and values.
            componentController.Initialize();
            InitializeInputs();
            // Done starts disabled, and the Validate call at the end enables it if the restored
            // inputs already pass.
            Adapter.EnableDone = false;
            Adapter.Done = Done;
            Adapter.Cancel = Cancel;
            Validate();
        }

        private void InitializeInputs()
        {
            // Initial values are restored only when initial info was given; the work order number
            // taken from the options is set again below with its original entry method.
            if(initialMaintenanceOrderInfo == null)
            {
                return;
            }

            selectedHolder = initialMaintenanceOrderInfo.Holder;
            isHolderKeyedIn = initialMaintenanceOrderInfo.IsHolderKeyedIn;

            if(deviceConfig.HandoffCollectTripNumberMaintenanceWorkOrders != FeatureTristateOptions.Hidden)
            {
                tripNumber = initialMaintenanceOrderInfo.TripNumber;
            }

            // A missing order leaves prices off.
            showPrices = initialMaintenanceOrderInfo.Order?.IsPricingRequired ?? false;
            componentController.ShowPrices = showPrices;
            componentController.CustomerSearchRow.DisplayText = initialMaintenanceOrderInfo.Holder?.DisplayName;
            // The original entry method is kept, so an order number that was typed stays Manual
            // and IsOrderNumberKeyedIn survives a round trip. Without a number in the initial
            // info, the one the component took from the device's stock is kept.
            if(initialMaintenanceOrderInfo.Order?.OrderNumber.HasValue() == true)
            {
                componentController.MaintenanceWorkOrderNumber = ScannedItem.WithTag(initialMaintenanceOrderInfo.Order?.OrderNumber, initialMaintenanceOrderInfo.IsOrderNumberKeyedIn? EntryMethod.Manual: EntryMethod.Scanned);
            }
            componentController.PurchaseOrder = initialMaintenanceOrderInfo.PurchaseOrderNumber;
            // The trip row shows the initial trip number even when the trip is Hidden, though the
            // tripNumber field is then left null.
            componentController.TripSearchRow.DisplayText = initialMaintenanceOrderInfo.TripNumber;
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
            // A hardware scan can change the component's number or holder, so the Done state is
            // checked again afterwards.
            Validate();
        }

        private void Done()
        {
            Adapter.DismissKeyboard();
            // IsPricingRequired is true when the user turned prices on or the config makes prices
            // Required. IsOrderNumberKeyedIn is true only for Manual entry, so a null number or a
            // scanned number gives false.
            Adapter.SuccessAndDismiss(new MaintenanceWorkOrderInfo()
            {
                Order = new MaintenanceOrder()
                {
                    DocumentType = DocumentTypes.MaintenanceAtCustomer,
                    HolderId = selectedHolder.TId,
                    HolderStr = selectedHolder.MId,
                    HolderName = selectedHolder.Name,
                    OrderNumber = componentController.MaintenanceWorkOrderNumber?.Tag?.Value,
                    IsPricingRequired = showPrices || deviceConfig.ShowProductPricesForMaintenanceWorkOrders == FeatureTristateOptions.Required
                },
                Holder = selectedHolder,
                IsHolderKeyedIn = isHolderKeyedIn,
                IsOrderNumberKeyedIn = componentController.MaintenanceWorkOrderNumber?.Tag?.EntryMethod == EntryMethod.Manual,
                PurchaseOrderNumber = componentController.PurchaseOrder,
                TripNumber = tripNumber
            });
        }

        private void Validate()
        {
            // Done is enabled only when a holder is set, the work order number has a non-empty
            // value that the spec accepts, and, for a Required trip, a trip number has a value. A
            // null number is passed to the spec as ScannedItem.Empty. For example, with the trip
            // Required and tripNumber null, Done stays disabled even with a valid holder and
            // number.
            Adapter.EnableDone = selectedHolder != null 
                && componentController.MaintenanceWorkOrderNumber.TagValueOrDefault().HasValue()
                && maintenanceWorkOrderNumberSpec.IsSatisfiedBy(componentController.MaintenanceWorkOrderNumber?? ScannedItem.Empty())
                && (deviceConfig.HandoffCollectTripNumberMaintenanceWorkOrders != FeatureTristateOptions.Required || tripNumber.HasValue());
        }

        private void Cancel()
        {
            Adapter.DismissKeyboard();
            Adapter.CancelAndDismiss();
        }

        public Task SetHolderFromScan(string holderStr)
        {
            // The scanned string is looked up as a holder string or a delivery id.
            selectedHolder = holderRepository.GetByHolderStrOrDeliveryId(holderStr);

            // When the lookup fails and the config does not require existing recipients, a new
            // Holder is built with the scanned string as its MId.
            if(selectedHolder == null && !deviceConfig.RequireExistingRecipientsForMaintenanceWorkOrders)
            {
                selectedHolder = new Holder()
                {
                    MId = holderStr
                };
            }

            // This is reached only when the config requires existing recipients and the lookup
            // found nothing.
            if(selectedHolder == null)
            {
                Adapter.ShowToast(LocalizableStrings.InvalidCustomerErrorMessage);
                NotifyUser(false);
                return Task.CompletedTask;
            }

            // When FullName is null, the row shows the raw scanned string instead.
            componentController.CustomerSearchRow.DisplayText = selectedHolder?.FullName ?? holderStr;
            Validate();
            return Task.CompletedTask;
        }

        public void SetMaintenanceWorkOrderNumberFromScan(string workOrderNumber)
        {
            // The number is tagged as Scanned, so Done reports IsOrderNumberKeyedIn as false for
            // it.
            componentController.MaintenanceWorkOrderNumber = ScannedItem.WithTag(workOrderNumber, EntryMethod.Scanned);
        }

        public void SetTruckFromScan(string truckStr)
        {
        }

        public void SetTripFromScan(string scannedTripNumber)
        {
            // The trip is set here whatever the trip tristate is, including Hidden.
            tripNumber = scannedTripNumber;
            componentController.TripSearchRow.DisplayText = scannedTripNumber;
            Validate();
        }

        public void ShowNotification(bool success) => NotifyUser(success);

        public async Task ShowUnknownTagErrorMessage(string message)
        {
            NotifyUser(false);
            await Adapter.ShowErrorMessageAsync(message, LocalizableStrings.UnknownTagTitle);
        }

        public void ShowMenu(string title, List<MenuOption> options)
        {
            Adapter.PlaySound(Sound.SelectionNeeded);
            Adapter.ShowMenu(title, options);
        }
    }
}
