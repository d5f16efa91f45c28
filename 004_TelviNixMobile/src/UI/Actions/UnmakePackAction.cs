/*
 * Sets up an asset-entry screen for unmaking a pack and saves the result as a maintenance record.
 * Scanned items are looked up with the unmake-pack lookup and must resolve to an existing asset.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Actions;

public class UnmakePackAction : EnterAssetsAction
{
    private readonly DeviceConfig deviceConfig;
    private readonly MaintenanceService maintenanceService;

    public UnmakePackAction(
        MobileAction action,
        ActionConfig config,
        ActionState state,
        IGeolocationService geolocationService) : base(action, config, state, geolocationService)
    {
        deviceConfig = IoC.Resolve<DeviceConfigManager>().Current;
        maintenanceService = IoC.Resolve<MaintenanceService>();
    }

    /// <summary>
    /// A new options object is built on each read. Barcode is the preferred mode, and key-in stays
    /// disabled unless the device configuration allows keying in barcodes during maintenance.
    /// </summary>
    public override EnterAssetsOptions EnterAssetsOptions => new EnterAssetsOptions
                                                             {
                                                                 EnterItemsPrompt = LocalizableStrings.UnmakePackEnterItemsPrompt,
                                                                 ScanOptions = new AssetsEntryOptions { LookupType = LookupTypes.UnmakePack, RequireAssetToBeFound = true, PreferredKeyInMode = KeyInMode.BarcodeOnly, DisableKeyIn = !deviceConfig.AllowKeyingInOfBarcodeDuringMaintenance }
                                                             };

    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        // Saving only creates the maintenance record; nothing else on the action is changed here.
        await maintenanceService.CreateMaintenanceRecord(this);
    }
}
