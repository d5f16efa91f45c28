/*
 * Modal picker for a department of a parent holder. The search options list that holder's
 * departments, ItemSelected keeps the chosen holder, and Done is enabled only while one is chosen.
 * Done dismisses with the chosen holder; Cancel dismisses with no result.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectDepartmentController : BaseModalController<Adapters.ISelectDepartmentAdapter, SelectDepartmentController>
    {
        private readonly Options.SearchOptions options;
        private SearchableListComponentController searchableListComponent;
        private Holder selectedHolder;
        public SelectDepartmentController(Adapters.ISelectDepartmentAdapter adapter, Holder parentHolder) : base(adapter)
        {
            options = Options.SearchOptions.DepartmentsOf(parentHolder);
        }
        public static void Create(IAdapter adapter, Holder parentHolder)
        {
            // Builds the controller by reflection and does not return it. The adapter's runtime
            // type must fit ISelectDepartmentAdapter, or no constructor is found and Activator
            // throws.
            Activator.CreateInstance(typeof(SelectDepartmentController), adapter, parentHolder);
        }
        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = Enums.BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();

            Adapter.Done = Save;
            Adapter.Cancel = Cancel;
            
            Adapter.ViewTitle = LocalizableStrings.ViewTitleSelectDepartment;

            searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, options);
            await searchableListComponent.Initialize(ItemSelected);
            Validate();
        }

        private void Save()
        {
            Adapter.SuccessAndDismiss(selectedHolder);
        }

        private void Cancel()
        {
            Adapter.CancelAndDismiss();
        }
        private void ItemSelected(SearchItem item)
        {
            // A null item clears the choice and disables Done.
            selectedHolder = item?.RawObject?.CastAs<Holder>();
            Validate();
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            await searchableListComponent.HardwareScanReceived(value, tagType);
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();

            // Recomputes the Done state from the kept choice after each refresh.
            Validate();
        }

        private void Validate()
        {
            Adapter.EnableDone = selectedHolder != null;
        }
    }
}
