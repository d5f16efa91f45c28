/*
 * Runs an action step where the user picks either a branch location or a holder from one
 * searchable list. GetSelectableItems loads branch locations, honouring the
 * IncludeLimitedPermissionLocations option, and all holders. It wraps each in a LocationOrHolder
 * and joins them into a single custom list. ItemSelected unwraps the pick and stores it as the
 * action's Location or Holder data, then saves crash-recovery data. Validate allows continuing
 * when either value is set. Hardware barcode scans are passed on to the list component.
 */
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.UI.Controllers;

public class SelectLocationOrHolderController : BaseActionController<ICommonSearchableListAdapter, IAction, SelectLocationOrHolderController>
{
    private SearchableListComponentController searchableListComponent;

    private readonly LocationRepository locationRepository;
    private readonly HolderRepository holderRepository;

    public SelectLocationOrHolderController(ICommonSearchableListAdapter adapter) : base(adapter)
    {
        locationRepository = IoC.Resolve<LocationRepository>();
        holderRepository = IoC.Resolve<HolderRepository>();
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

        await base.InitializeAsync();

        var selectableItems = GetSelectableItems();

        // A custom list of the prepared items, shown in full with search enabled. SelectedItem is
        // the first item, or null when both sources are empty.
        var options = new SearchOptions
        {
            Label = LocalizableStrings.SelectBranchLocationOrCustomer,
            SearchType = SearchType.CustomList,
            HideSearch = false,
            Items = selectableItems,
            SelectedItem = selectableItems.FirstOrDefault(),
            OnlyShowSelectedItem = false
        };

        var currentLocation = Action.GetActionData<Location>(ActionDataType.Location);

        searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, options);
        // Passes only the stored location's TId for preselection, or null when no location is
        // stored.
        await searchableListComponent.Initialize(ItemSelected, selectedItemId: currentLocation?.TId);

        Validate();
    }

    private List<ISelectableItem> GetSelectableItems()
    {
        var includeLimitedPermissionLocations = Action.GetOption<bool>("IncludeLimitedPermissionLocations");
        var locations = locationRepository.GetBranchLocations(includeLimitedPermissionLocations);
        var holders = holderRepository.GetAll();

        // Union removes duplicate wrappers using LocationOrHolder's equality and lists locations
        // before holders.
        var locationsOrHolders =
            locations.Select(l => new LocationOrHolder(l))
            .Union(holders.Select(h => new LocationOrHolder(h)));

        // Materializes the query once into a list of ISelectableItem.
        return new List<ISelectableItem>(locationsOrHolders);
    }

    private void ItemSelected(SearchItem item)
    {
        var locationOrHolder = item?.RawObject?.CastAs<LocationOrHolder>();

        // Each pick sets its own data type and clears the other, so only the current choice
        // stays set.
        if (locationOrHolder?.RawObject is Location location)
        {
            Action.SetActionData(ActionDataType.Location, location);
            Action.SetActionData(ActionDataType.Holder, (Holder)null);
        }
        else if (locationOrHolder?.RawObject is Holder holder)
        {
            Action.SetActionData(ActionDataType.Holder, holder);
            Action.SetActionData(ActionDataType.Location, (Location)null);
        }
        else
        {
            // Reached for a null pick or for a wrapped object that is neither type, so continuing
            // is blocked.
            Action.SetActionData(ActionDataType.Location, (Location)null);
            Action.SetActionData(ActionDataType.Holder, (Holder)null);
        }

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
        // Reapplies CanContinue from the stored data after the base refresh.
        Validate();
    }

    private void Validate()
    {
        var selectedBranchLocation = Action.GetActionData<Location>(ActionDataType.Location);
        var selectedHolder = Action.GetActionData<Holder>(ActionDataType.Holder);

        // Either choice is enough to continue. After a pick, ItemSelected leaves at most one of
        // the two set.
        Adapter.CanContinue = selectedBranchLocation != null || selectedHolder != null;
    }
}
