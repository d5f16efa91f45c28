using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Gives assets another product code: the one chosen for the action, or one found for each asset
/// by the reclassify processor.
/// </summary>
public class ReclassifyAssetsAction : EnterAssetsAction
{
    private readonly AssetsService assetsService;
    private readonly DeviceConfig deviceConfig;

    public ReclassifyAssetsAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        assetsService = IoC.Resolve<AssetsService>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    /// <summary>
    /// Only the offline mode looks the assets up on the device alone.
    /// </summary>
    public override EnterAssetsOptions EnterAssetsOptions => new()
    {
        ScanOptions = new AssetsEntryOptions
        {
            EntryMode = AssetEntryMode.IgnoreDirection,
            AssetEntryProcessor = new ReclassifyAssetProcessor(),
            LookupType = deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.Offline ? LookupTypes.Local : LookupTypes.OnlineLookupRequired
        }
    };

    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        await assetsService.CreateReclassifyAssetsRecord(this);
    }
}
