/*
 * Screen controller for choosing a holder. Initialization builds the holder search options,
 * optionally limited by a pipe-separated type filter option, and passes the stored holder to a
 * searchable list component to preselect. Each selection is written to the action's Holder data,
 * then validated and saved for crash recovery. Continuing is allowed once a holder is stored, or,
 * for a move-assets action that shows a no-change option, when that option is picked.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Actions.FOT;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

#nullable enable

namespace TelviNix.Mobile.UI.Controllers.FOT
{
    public class SelectFotHolderController(ICommonSearchableListAdapter adapter) : BaseActionController<ICommonSearchableListAdapter, BaseAction, SelectFotHolderController>(adapter)
    {
        private SearchableListComponentController? searchableListComponent;
        private bool noChangeSelected;

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();
            string? filter = Action.GetOption<string>("FotHolderFilter");
            // For example, "3|7" yields 3 and 7. Parsing waits until the sequence is enumerated, a
            // non-numeric part throws at that point, and a missing option leaves the sequence
            // null.
            IEnumerable<int>? filteredHolderTypes = filter?.Split('|').Select(int.Parse);
            var holderSearchOptions = SearchOptions.HoldersForFotActions(ShowNoChange, filteredHolderTypes);

            var selectedHolder = Action.GetActionData<Holder>(ActionDataType.Holder);
            searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, holderSearchOptions);
            await searchableListComponent.Initialize(ItemSelected, null, selectedHolder?.TId);
            Validate();
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            // Relies on InitializeAsync having created the component.
            await searchableListComponent!.HardwareScanReceived(value, tagType);
        }

        private void ItemSelected(SearchItem? item)
        {
            // Remembered for Validate, which accepts the no-change row only through this flag.
            noChangeSelected = item?.IsNoneItem ?? false;

            Holder? itemSelected = item?.RawObject?.CastAs<Holder>();
            Action.SetActionData(ActionDataType.Holder, itemSelected);
            Validate();
            SaveCrashRecovery();
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            Validate();
        }

        private void Validate()
        {
            var holder = Action.GetActionData<Holder>(ActionDataType.Holder);
            Adapter.CanContinue = holder != null || (ShowNoChange && noChangeSelected);
        }

        private bool ShowNoChange => (Action as MoveAssetsAction)?.ShowNoChange ?? false;
    }
}
