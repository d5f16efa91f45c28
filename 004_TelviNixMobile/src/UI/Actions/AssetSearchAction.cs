using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Looks assets up by scan or key-in and shows their details; nothing is recorded.
/// </summary>
public class AssetSearchAction : BaseAction
{
    public AssetSearchAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
    }
}
