using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Records where assets are: the scanned assets, not-scanned quantities, hard goods and containers
/// are located at the chosen location, optionally with a new use state (none means the use state
/// is left as it is).
/// </summary>
public class LocateAction : EnterAssetsAction
{
    private readonly LocationsService locationsService;

    public LocateAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        locationsService = IoC.Resolve<LocationsService>();
    }

    /// <summary>
    /// The location the assets are located at.
    /// </summary>
    public Location Location
    {
        get => GetActionData(ActionDataType.Location);
        set => SetActionData(ActionDataType.Location, value);
    }

    /// <summary>
    /// The use state the assets are given; null leaves it unchanged.
    /// </summary>
    public UseState UseState
    {
        get => GetActionData(ActionDataType.UseState);
        set => SetActionData(ActionDataType.UseState, value);
    }

    /// <summary>
    /// Assets are located whatever their direction, and containers are looked up with their
    /// contents so these are located with them.
    /// </summary>
    public override EnterAssetsOptions EnterAssetsOptions => new()
    {
        Rows = new IValueRow[]
        {
            new LabelValueRow
            {
                Label = _ => LocalizableStrings.LabelLocation,
                Value = action => (action as LocateAction)?.Location?.Name
            }
        },
        ScanOptions = new AssetsEntryOptions
        {
            EntryMode = AssetEntryMode.IgnoreDirection,
            LookupType = LookupTypes.LookupByAction,
            FetchContainerChildren = true
        }
    };

    /// <summary>
    /// API errors are not caught here; they reach the sync that saves the action.
    /// </summary>
    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        await locationsService.CreateLocateRecord(this);
    }
}
