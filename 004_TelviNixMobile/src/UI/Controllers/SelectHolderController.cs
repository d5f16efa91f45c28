/*
 * Step that has the user pick a holder for a non-delivery action. The choice is kept in the
 * action's Holder data rather than in a field. The list may be narrowed by a HolderFilter option
 * and starts on the action's current holder. Each pick is stored, re-validated and saved for crash
 * recovery, and continuing needs a holder.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectHolderController : BaseActionController<ICommonSearchableListAdapter, IAction, SelectHolderController>
    {
        private SearchableListComponentController searchableListComponent;

        public SelectHolderController(ICommonSearchableListAdapter adapter) : base(adapter) { }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();

            var holderFilter = Action.GetOption<string>("HolderFilter");
            // The filter is a '|'-separated list of ids; for example, "12|40" gives 12 and 40.
            // Every entry must parse as an int, or int.Parse throws when the ids are enumerated.
            // Without the option, the ids are null.
            IEnumerable<int> filteredIds = holderFilter?.Split('|').Select(int.Parse);
            var searchOptions = SearchOptions.HoldersForNonDeliveryActions(true, filteredIds);
            var currentHolder = Action.GetActionData<Holder>(ActionDataType.Holder);

            searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, searchOptions);
            await searchableListComponent.Initialize(ItemSelected, OnUnknownItemSelected, currentHolder?.TId);

            Validate();
        }

        private async Task OnUnknownItemSelected(UnknownItemResult result)
        {
            // Only invalid results show an error; valid ones produce nothing here.
            if (!result.IsValid)
                await Adapter.ShowErrorMessageAsync(result.ErrorMessage, LocalizableStrings.InvalidCustomerErrorMessage);
        }

        private void ItemSelected(SearchItem item)
        {
            var selectedValue = item?.RawObject?.CastAs<Holder>();

            // A null item stores null, clearing any earlier holder.
            Action.SetActionData(ActionDataType.Holder, selectedValue);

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

            Validate();
        }

        private void Validate()
        {
            // Reads back from action data, so the state also reflects a holder that was set there
            // by other means.
            var selectedValue = Action.GetActionData<Holder>(ActionDataType.Holder);

            Adapter.CanContinue = selectedValue != null;
        }
    }
}
