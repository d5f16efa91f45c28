/*
 * Drives a modal where the user picks a common carrier and enters a tracking number, freight
 * charge and invoice number. InitializeAsync wires the adapter callbacks, builds the carrier
 * search row and, when a carrier result was passed in, prefills the form from it. The tracking
 * number comes from typing, the ScanItems modal or a hardware scan, and is checked against the
 * selected carrier's validation pattern. Done validates and returns a new CarrierResult through
 * SuccessAndDismiss, and Cancel dismisses without a result.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class EnterCommonCarrierDetailsController : BaseModalController<IEnterCommonCarrierDetailsAdapter, EnterCommonCarrierDetailsController>
{
    readonly INavigationProvider navigationProvider;
    readonly DeviceConfig deviceConfig;
    /// <summary>
    /// The carrier passed in for editing, or null when adding a new one; it is only read during
    /// initialization.
    /// </summary>
    readonly CarrierResult currentCarrier;

    CommonCarrier selectedCarrier;
    Input<ScannedItem> trackingNumberInput;
    SearchableRowComponentController<CommonCarrier> commonCarrierSearchRow;

    public EnterCommonCarrierDetailsController(IEnterCommonCarrierDetailsAdapter adapter, CarrierResult carrier) : base(adapter)
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        navigationProvider = IoC.Resolve<INavigationProvider>();
        currentCarrier = carrier;
    }

    /// <summary>
    /// The static new hides the base Create so callers can also pass the existing carrier.
    /// </summary>
    public static new void Create(IEnterCommonCarrierDetailsAdapter adapter, CarrierResult carrier)
    {
        new EnterCommonCarrierDetailsController(adapter, carrier);
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        // With no existing carrier the tag value starts null, giving an empty tracking number
        // field.
        trackingNumberInput = new Input<ScannedItem>(new ScannedItem { Tag = new Tag { Value = currentCarrier?.Carrier.TrackingNumber } });

        Adapter.ViewTitle = LocalizableStrings.LabelCommonCarrier;
        Adapter.EnableFreightChargeAndInvoiceNumber = deviceConfig.HandoffCollectCarrierFreightChargeAndInvoiceNumber;
        Adapter.TrackingNumberScanned = trackingNumberInput;
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.ScanTrackingNumber = ScanTrackingNumber;
        Adapter.Done = Done;
        Adapter.Cancel = Cancel;

        InitializeSearchableRow();

        // This must run after InitializeSearchableRow because SetExistingCarrier writes the row's
        // DisplayText.
        if (currentCarrier != null)
            SetExistingCarrier(currentCarrier);
    }

    private void InitializeSearchableRow()
    {
        commonCarrierSearchRow = new SearchableRowComponentController<CommonCarrier>(Adapter.CommonCarrierSearch, Adapter, CommonCarrierSearchOptions, new SearchableRowConfig<CommonCarrier>
        {
            SelectedAction = async (commonCarrier, keyedIn) =>
            {
                // Picking a carrier only records it; the tracking number is rechecked against its
                // pattern when Done runs.
                ItemSelected(commonCarrier);
            }
        });
        commonCarrierSearchRow.SetOptions(CommonCarrierSearchOptions);
        commonCarrierSearchRow.Initialize();
    }

    void ItemSelected(CommonCarrier carrier)
    {
        selectedCarrier = carrier;
    }

    async Task ScanTrackingNumber()
    {
        var options = new ScanItemsOptions
        {
            Title = LocalizableStrings.ViewTitleScanTrackingNumber,
            ItemType = Core.Specifications.ScanItemType.Any
        };

        var trackingNumberResult = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, options);

        // Only the first scanned item is used, and only if its tag has a value; an empty or
        // cancelled scan leaves the field unchanged.
        if (trackingNumberResult.HasItems() && trackingNumberResult[0].TagValueOrDefault().HasValue())
        {
            trackingNumberInput.Value = trackingNumberResult[0];
            // The result is ignored; a mismatch only shows the carrier's message toast.
            ValidateTrackingNumber();
        }
    }

    bool Validate()
    {
        // The carrier is required here rather than in the search options, which are built with
        // required set to false.
        if (selectedCarrier == null)
        {
            Adapter.DismissKeyboard();
            Adapter.ShowToast(LocalizableStrings.CarrierNameRequired);
            return false;
        }

        return ValidateTrackingNumber();
    }

    bool ValidateTrackingNumber()
    {
        // With no carrier chosen, or a carrier without a pattern, any tracking number, including
        // an empty one, passes.
        if (selectedCarrier == null || selectedCarrier.ValidationPattern.DoesNotHaveValue())
            return true;

        var validate = new ValidationPatternVerifier(selectedCarrier.ValidationPattern);
        if (!validate.IsSatisfiedBy(Adapter.TrackingNumber))
        {
            Adapter.DismissKeyboard();
            Adapter.ShowToast(selectedCarrier.ValidationMessage);
            return false;
        }

        return true;
    }

    void Done()
    {
        // Validate guarantees selectedCarrier is set before GetCarrierResult reads its fields.
        if (Validate())
        {
            var carrierInfo = GetCarrierResult();
            Adapter.SuccessAndDismiss(carrierInfo);
        }
    }

    void Cancel()
    {
        Adapter.DismissKeyboard();
        Adapter.CancelAndDismiss();
    }

    protected override Task HardwareScanReceived(string value, TagType tagType)
    {
        // A hardware scan always overwrites the tracking number, whatever field has focus, then is
        // checked against the current carrier's pattern.
        trackingNumberInput.Value = new ScannedItem { Tag = new Tag { Value = value } };
        ValidateTrackingNumber();
        return base.HardwareScanReceived(value, tagType);
    }

    CarrierResult GetCarrierResult()
    {
        var result = new CarrierResult();
        result.Carrier = new Carrier
        {
            Id = selectedCarrier.Id,
            CarrierName = selectedCarrier.CarrierName,
            TrackingNumber = Adapter.TrackingNumber,
            FreightCharge = Adapter.FreightCharge.HasValue() ? Convert.ToDecimal(Adapter.FreightCharge) : null,
            CarrierInvoiceNumber = Adapter.CarrierInvoiceNumber
        };
        // The pattern and message are copied so reopening this modal with the result can validate
        // without reselecting the carrier.
        result.ValidationPattern = selectedCarrier.ValidationPattern;
        result.ValidationMessage = selectedCarrier.ValidationMessage;

        return result;
    }

    void SetExistingCarrier(CarrierResult carrier)
    {
        // The carrier is rebuilt from the result so validation works as if the user had picked it;
        // the tracking number was already prefilled in InitializeAsync.
        selectedCarrier = new CommonCarrier
        {
            Id = carrier.Carrier.Id,
            CarrierName = carrier.Carrier.CarrierName,
            ValidationPattern = carrier.ValidationPattern,
            ValidationMessage = carrier.ValidationMessage
        };
        commonCarrierSearchRow.DisplayText = selectedCarrier.CarrierName;
        
        // A null freight charge leaves the field null rather than showing zero.
        Adapter.FreightCharge = carrier.Carrier.FreightCharge?.ToString();
        Adapter.CarrierInvoiceNumber = carrier.Carrier.CarrierInvoiceNumber;
    }

    protected SearchOptions CommonCarrierSearchOptions => SearchOptions.CommonCarriers(required: false);
}
