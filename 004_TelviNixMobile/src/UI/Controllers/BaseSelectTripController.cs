/*
 * Runs a step that chooses a trip for an action from an online searchable list of trips. Selecting
 * a trip stores it on the action and saves crash-recovery state. Continue is recomputed after
 * initialization, selection, refresh and each network change. It needs the action, loaded list
 * data, a trip number and a connection. Hardware scans are passed to the trip list.
 */
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class BaseSelectTripController<TAction, TController> : BaseActionController<ISelectTripAdapter, TAction, TController> where
    TAction : class, IActionWithTrip
    where TController : BaseSelectTripController<TAction, TController>
{
    private SearchableListComponentController? tripSearch;

    protected BaseSelectTripController(ISelectTripAdapter adapter) : base(adapter)
    {
    }

    #region Setup

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

        await base.InitializeAsync();
        // Runs before tripSearch exists, so HasLoadedData counts as false and Continue starts
        // disabled.
        Validate();

        tripSearch = new(Adapter.TripSearch, Adapter, SearchOptions);
        // An action that already has a trip number shows that trip as the selected item.
        await tripSearch.Initialize(OnTripSelected, selectedItemMId: Action.TripNumber);
    }

    private void OnTripSelected(SearchItem? item)
    {
        // A null selection is ignored, so the action keeps its previous trip.
        if (item is not null)
        {
            // The trip is stored before the crash-recovery save, so the saved state includes it.
            SaveActionData(item);
            SaveCrashRecovery();
            Validate(); 
        }
    }

    protected virtual void SaveActionData(SearchItem item)
    {
        // A null RawObject gives a null trip. Subclasses override this to store more data from the
        // item.
        Action.Trip = item.RawObject?.CastAs<Trip>();
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await tripSearch!.HardwareScanReceived(value, tagType);
    }

    #endregion

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        Validate();
    }

    private void Validate()
    {
        // For example, online with data loaded but no trip number gives false. All four conditions
        // must hold.
        Adapter.CanContinue = Action is not null && (tripSearch?.HasLoadedData ?? false) && Action.TripNumber.HasValue() && IsOnline();
    }

    protected override async Task OnNetworkConnected()
    {
        await base.OnNetworkConnected();

        // The list is reloaded only if it has no data yet, for instance after starting offline.
        if ((tripSearch is not null) && (!tripSearch.HasLoadedData))
            await tripSearch.Reinitialize(selectedItemMId: Action.TripNumber);

        Validate();
    }

    protected override async Task OnNetworkDisconnected()
    {
        await base.OnNetworkDisconnected();
        Validate();
    }

    #region Properties

    /// <summary>
    /// A new options object is built on each access. Subclasses override it to change the lookup.
    /// </summary>
    public virtual SearchOptions SearchOptions => new()
    {
        SearchType = SearchType.OnlineLookup,
        OnlineLookupType = OnlineLookupType.GetTripsForDefaultLocation,
        OverrideScanItemType = ScanItemType.Trip,
        Label = LocalizableStrings.LabelTrip,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchTrip,
        NoDataMessage = LocalizableStrings.SearchTripsNoDataMessage
    };

    #endregion
}
