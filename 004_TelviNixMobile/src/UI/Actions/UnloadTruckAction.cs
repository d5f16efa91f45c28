/*
 * Configures the asset-entry screen for unloading a truck and saves the unload. Search options,
 * info rows and key-in rules are derived from the device configuration each time
 * EnterAssetsOptions is read. The trip-number mode (TruckLoadType OnlineWithTripNumber) drives
 * several of these choices. Saving hands the action to the locations service and may then clear
 * the truck inventory cache.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Actions;

public class UnloadTruckAction : LoadUnloadTruckAction
{
    private readonly LocationsService service;
    private readonly DeviceConfig deviceConfig;
    private readonly TruckInventoryCache truckInventoryCache;

    public UnloadTruckAction(
        MobileAction action,
        ActionConfig config,
        ActionState state,
        IGeolocationService geolocationService) : base(action, config, state, geolocationService)
    {
        // Dependencies are resolved at construction, so the device configuration held here is the
        // one current when the action was created.
        service = IoC.Resolve<LocationsService>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        truckInventoryCache = IoC.Resolve<TruckInventoryCache>();
    }

    public override EnterAssetsOptions EnterAssetsOptions
    {
        get
        {
            // Flags are OR-ed together. With NS assets enabled, a positive per-entry limit,
            // trip-number mode and hard goods tracking on, the result is ActiveProductCodes |
            // HardGoods. With none of these, it stays None.
            var productSearchType = ProductSearchTypes.None;

            if (deviceConfig.EnableNSAssetsOnSort && deviceConfig.MaxNSUserCanEnterAtATime > 0)
            {
                productSearchType |= IsOnlineWithTripNumber
                    ? ProductSearchTypes.ActiveProductCodes
                    : ProductSearchTypes.AllProductCodes;
            }

            if (deviceConfig.IsHardGoodsEnabled && deviceConfig.EnableHardGoodsTrackingForTruckActions)
            {
                productSearchType |= ProductSearchTypes.HardGoods;
            }

            var enterAssetsOptions = new EnterAssetsOptions { Rows = GetRows(), ScanOptions = new AssetsEntryOptions { ProductSearchType = productSearchType } };

            if (IsOnlineWithTripNumber)
            {
                // In trip-number mode entries must come from barcode scans, because key-in is
                // switched off.
                enterAssetsOptions.ScanOptions.PreferredKeyInMode = KeyInMode.BarcodeOnly;
                enterAssetsOptions.ScanOptions.DisableKeyIn = true;
            }

            if (deviceConfig.UseUnloadTruckReconciliation)
            {
                enterAssetsOptions.ScanOptions.AssetClassificationStrategy = AssetClassificationStrategy.CollectProductCode;
            }

            return enterAssetsOptions;
        }
    }

    private bool IsOnlineWithTripNumber => deviceConfig.TruckLoadType == TruckLoadTypes.OnlineWithTripNumber;

    private IEnumerable<IValueRow> GetRows()
    {
        var rows = new List<IValueRow>
                   {
                       new LabelValueRow { Label = _ => LocalizableStrings.LabelTruck, Value = a => a.GetActionData<Truck>(ActionDataType.Truck)?.Name }
                   };

        if (IsOnlineWithTripNumber)
        {
            // The row's value lambda receives the action and casts it back to this type to read
            // its trip number.
            rows.Add(new LabelValueRow { Label = _ => LocalizableStrings.LabelTrip, Value = a => a.CastAs<UnloadTruckAction>().TripNumber });
        }

        return rows;
    }

    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        // Sets the trip number form field before the service call that sends this action.
        SetTripNumberFormField();

        await service.UnloadTruck(this);

        // The cache is cleared only when results are kept for at least one hour; zero or a
        // negative value leaves it untouched.
        if (deviceConfig.HoursToStoreTruckInventoryResults >= 1)
        {
            truckInventoryCache.RemoveAllActions();
        }
    }
}
