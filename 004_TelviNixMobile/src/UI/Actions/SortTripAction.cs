using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions;

// SKELETON
public class SortTripAction : EnterAssetsAction
{
    public SortTripAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
    }

    public override Task SaveAsync(ServerConfiguration serverConfig) => Task.CompletedTask; // SKELETON
    public override TelviNix.Mobile.UI.Controllers.Options.EnterAssetsOptions EnterAssetsOptions => null; // SKELETON
}
