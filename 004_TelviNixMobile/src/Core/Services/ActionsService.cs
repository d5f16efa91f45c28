/*
 * Turns completed vendor-receive and recent-payments actions into API request models and posts
 * them through PostAndThrowIfError from BaseService. Each builder reads the action's start and
 * effective times, dynamic form entries and geolocations, then adds its own fields. Vendor receive
 * maps each entered asset, using `flu` to turn custom property unit IDs into unit codes. Recent
 * payments totals the selected payments and attaches printable content chosen by the device
 * configuration.
 */
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.Request;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.Mobile.Core.Services;

public class ActionsService : BaseService
{
    /// <summary>
    /// Captured once from the config manager at construction; the print-format choice reads it.
    /// </summary>
    private readonly DeviceConfig deviceConfig;
    private IUnitOfMeasureRepository flu;

    public ActionsService(IDeviceConfigManager deviceConfigManager, IUnitOfMeasureRepository unitOfMeasureRepository)
    {
        this.flu = unitOfMeasureRepository;
        this.deviceConfig = deviceConfigManager.Current;
    }

    public async Task CreateVendorReceiveRecord(VendorReceiveAction action, int? locationTId)
    {
        // Each of these may be absent; the owner holder ID taken here is applied to every asset in
        // the request.
        var ownerHolderId = action.GetActionData<Holder>(ActionDataType.OwnerHolder)?.TId;
        var purchaseOrder = action.GetActionData<ScannedItem>(ActionDataType.LotNumber);
        var ownership = action.GetActionData<Ownership>(ActionDataType.Ownership);

        var config = IoC.Resolve<IDeviceConfigManager>().Current;
        
        var requestModel = new CreateVendorReceiveRecord
        {
            UserEntryStartDate = action.Started,
            UserEntryEndDate = action.Effective,
            Location = locationTId.NullOr(id => new ExistingLocationIdentity{TId = id}),
            LotNumber = purchaseOrder?.TagValueOrDefault(),
            Ownership = ownership.NullOr(o => new OwnershipExistsRequest {TId = o.Id}),
            PurchaseOrder = action.PurchaseOrder,
            Assets = new VendorReceiveEnteredAssetCollection
            {
                Tagged = action.Assets.Select(ae => new VendorReceiveEnteredAsset
                {
                    Tag = ConvertToTag(ae.Tag),
                    ProductCode = config.VendorReceiveType != VendorReceiveTypes.GeneratedProductCode ? new ProductCodeExistsRequest {TId = action.ProductCode.Id} : ae.ProductCode.NullOr(pc => new ProductCodeExistsRequest {TId = pc.Id}),
                    SerialNumber = ae.SerialNumber,
                    ExpirationDate = action.ExpirationDate?.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
                    Volume = ae.Volume.NullOr(v => new AssetVolumeEntry { Value = (double)ae.Volume!.Value }),
                    VariableVolume = ae.Volume.NullOr(ToVariableMeasurement),
                    VariableWeight = ae.Weight.NullOr(ToVariableMeasurement),
                    TimeEntered = ae.EnteredAt,
                    Geolocation = ae.Geolocation.ConvertForApi(),
                    OwnerHolderId = ownerHolderId,
                    CustomProperties = MapCustomAssetPropertiesIfAssetIsUnknown(ae)
                }).ToList()
            },
            DynamicFormEntries = GetDynamicFormEntries(action),
            Geolocations = action.Geolocations.ConvertForApi()
        };

        // Posts the request, throwing if the call fails.
        await PostAndThrowIfError(requestModel);
    }

    /// <summary>
    /// Known assets return an empty list rather than null, so the request always carries a
    /// collection.
    /// </summary>
    private List<CustomAssetProperty> MapCustomAssetPropertiesIfAssetIsUnknown(AssetEntry assetEntry)
    {
        if (assetEntry.IsKnownAsset())
        {
            return new List<CustomAssetProperty>();
        }

        return assetEntry.CustomAssetInfoProperties
            .Select(cai => new CustomAssetProperty
            {
                TId = cai.TypeId,
                Value = cai.Value,
                UnitOfMeasure = GetUnitOfMeasureCode(cai.UnitOfMeasureId),
            }).ToList();
    }

    /// <summary>
    /// Returns null both when no unit ID is given and when `flu` finds no record for it.
    /// </summary>
    private string GetUnitOfMeasureCode(int? unitOfMeasureId)
    {
        if (unitOfMeasureId.DoesNotHaveValue())
        {
            return null;
        }

        return  flu.Get(unitOfMeasureId.Value)?.Code;
    }

    /// <summary>
    /// Copies the value; the unit reference is sent only when the measurement has a unit, and only
    /// by its ID.
    /// </summary>
    private static VariableMeasurement ToVariableMeasurement(Measurement measurement) =>
        new()
        {
            Value = measurement.Value,
            UnitOfMeasure = measurement.UnitOfMeasure.NullOr(uom => new UnitOfMeasureExistsRequest
            {
                TId = uom.Id
            })
        };

    public async Task CreateRecentPaymentsRecord(RecentPaymentsAction action, Location location)
    {
        // Cash and check are summed separately; payments with any other method count toward
        // neither total.
        var cashTotal = action.SelectedPayments.Where(p => p.PaymentMethod == PaymentMethod.Cash).Sum(p => p.Amount);
        var checkTotal = action.SelectedPayments.Where(p => p.PaymentMethod == PaymentMethod.Check).Sum(p => p.Amount);
        // Throws if no payments are selected. The currency comes from the first payment only.
        var currency = action.SelectedPayments.First().CurrencyIsoSymbol;
        // Sorted before missing trip numbers are replaced with the localized "no trip" text, then
        // duplicates are removed. For example, trips B, A and A give [A, B].
        var tripNumbers = action.SelectedPayments.OrderBy(p => p.TripNumber).Select(p => p.TripNumber.ValueOr(LocalizableStrings.NoTrip)).Distinct().ToArray();

        var requestModel = new CreateRecentPaymentsRecord
        {
            CashTotal = cashTotal,
            CheckTotal = checkTotal,
            Currency = currency,
            DeliveredFrom = new LocationReference{TId = location.TId},
            TripNumbers = tripNumbers,
            FormattedPrintContent = GetFormattedPrintContent(action),
            UserEntryStartDate = action.Started,
            UserEntryEndDate = action.Effective,
            DynamicFormEntries = GetDynamicFormEntries(action),
            Geolocations = action.Geolocations.ConvertForApi()
        };
        
        await PostAndThrowIfError(requestModel);
    }

    private string GetFormattedPrintContent(RecentPaymentsAction action)
    {
        try
        {
            // A configured HTML template selects the HTML document; otherwise a plain-text thermal
            // receipt is built.
            if (deviceConfig.HtmlPrintingRecentPaymentsTemplate.HasValue())
            {
                return action.GetHtmlDocumentForSync();
            }
            
            return action.CreateTextOnlyThermalReceipt();
        }
        catch (Exception ex)
        {
            IoC.Resolve<IEventTracker>().TrackException(ex);
            return null;
        }
    }
}
