/*
 * Empties a container, reusing the EnterAssetsAction entry flow with its own prompt and scan
 * settings. On save it passes itself to ContainersService.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.UI.Actions;

public class EmptyContainerAction : EnterAssetsAction
{
    private readonly ContainersService containersService;

    public EmptyContainerAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action,
        config, state, geolocationService)
    {
        // Resolved from the IoC container when the action is built, so ContainersService must be
        // registered beforehand.
        containersService = IoC.Resolve<ContainersService>();
    }

    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        // The whole action, including whatever the base flow gathered, goes to the service in one
        // call.
        await containersService.EmptyContainer(this);
    }

    public override EnterAssetsOptions EnterAssetsOptions
    {
        // A new options object is built on every read, so changes made to a returned instance are
        // not kept and each caller sees the same fixed settings.
        get
        {
            return new EnterAssetsOptions
            {
                EnterItemsPrompt = LocalizableStrings.EmptyContainerEnterItemsPrompt,
                ScanOptions = new AssetsEntryOptions
                {
                    CanValidateContainers = true,
                    FetchContainerChildren = true,
                    RequireAssetToBeFound = true,
                    LookupType = LookupTypes.OnlineLookupRequired,
                    PreferredKeyInMode = KeyInMode.BarcodeOnly
                }
            };
        }
    }
}
