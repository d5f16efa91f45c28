/*
 * Runs an action step where the user picks one location from a searchable list, and the choice is
 * stored as the action's Location data. InitializeAsync builds search options from the action's
 * LocationFilter and IncludeLimitedPermissionLocations options. It then starts the list component,
 * preselecting the action's current location or else the session's default location. Each pick
 * writes the location, or null, to the action, revalidates and saves crash-recovery data. Validate
 * allows continuing only while a location is stored.
 */
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.UI.Controllers;

public class SelectLocationController : BaseActionController<ICommonSearchableListAdapter, IAction, SelectLocationController>
{
    private SearchableListComponentController searchableListComponent;

    private readonly IPreferencesManager preferencesManager;

    protected LocationSearchDataSource DataSource { get; set; }

    public SelectLocationController(ICommonSearchableListAdapter adapter) : base(adapter)
    {
        preferencesManager = IoC.Resolve<IPreferencesManager>();
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

        await base.InitializeAsync();

        var includeLimitedPermissionLocations = Action.GetOption<bool>("IncludeLimitedPermissionLocations");
        var locationFilter = Action.GetOption<string>("LocationFilter");

        var options = SearchOptions.LocationsByFilter(locationFilter, includeLimitedPermissionLocations);

        // A data source with the same filter and permission flag is built here to count the
        // available locations.
        DataSource = new LocationSearchDataSource(
            SearchLocationType.All,
            locationFilter,
            includeLimitedPermissionLocations);

        var totalItemsAvailable = DataSource.TotalItemsAvailable();
        // Example: with the maximum at 20, a count of 5 shows the full list, while 0 or 21 keeps
        // the options' own OnlyShowSelectedItem setting.
        if (totalItemsAvailable > 0 && totalItemsAvailable <= SearchConstants.MaxItemsToDisplayFullList)
        {
            options.OnlyShowSelectedItem = false;
        }

        var currentLocation = Action.GetActionData<Location>(ActionDataType.Location);

        searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, options);
        await searchableListComponent.Initialize(ItemSelected, selectedItemId: currentLocation != null
            ? currentLocation.TId
            : preferencesManager.AuthenticationSession.DefaultLocationTId);

        Validate();
    }

    private void ItemSelected(SearchItem item)
    {
        // A null item or raw object stores null as the location, which blocks continuing.
        var selectedLocation = item?.RawObject?.CastAs<Location>();
        Action.SetActionData(ActionDataType.Location, selectedLocation);
        Validate();
        SaveCrashRecovery();
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await searchableListComponent.HardwareScanReceived(value, tagType);
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        // Reapplies CanContinue from the stored location after the base refresh.
        Validate();
    }

    private void Validate()
    {
        var selectedLocation = Action.GetActionData<Location>(ActionDataType.Location);

        Adapter.CanContinue = selectedLocation != null;
    }
}
