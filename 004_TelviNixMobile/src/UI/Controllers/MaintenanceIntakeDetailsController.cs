/*
 * Edits the holder and the notes of a MaintenanceIntakeAction and lets the user continue only once
 * a holder is chosen. InitializeAsync sets up a searchable holder row and a notes input, both of
 * which write straight into Action, then validates. Choosing a holder stores it on Action, saves
 * crash recovery, refreshes the row's name and address text, and validates again.
 */
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class MaintenanceIntakeDetailsController : BaseActionController<IMaintenanceIntakeDetailsAdapter, MaintenanceIntakeAction, MaintenanceIntakeDetailsController>
    {
        private readonly AddressRepository addressRepository;
        private SearchableRowComponentController<Holder> customerSearchRow;

        public MaintenanceIntakeDetailsController(IMaintenanceIntakeDetailsAdapter adapter) : base(adapter)
        {
            addressRepository = IoC.Resolve<AddressRepository>();
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.Never;
            await base.InitializeAsync();
            SetupCustomerRow();
            SetupNotesRow();
            Validate();
        }

        private void SetupCustomerRow()
        {
            var searchOptions = SearchOptions.HoldersForDelivery;

            customerSearchRow = new SearchableRowComponentController<Holder>(Adapter.HolderSearch, Adapter, searchOptions, new SearchableRowConfig<Holder>()
            {
                SelectedAction = (holder, keyedIn) =>
                {
                    HolderSelected(holder);
                    // Crash recovery is saved after the holder is stored on Action, so the saved
                    // state includes the new choice.
                    SaveCrashRecovery();
                    UpdateSearchRow();
                    Validate();
                }
            });
            customerSearchRow.Initialize();
            // Fills the row from any holder already on Action, before the user selects one.
            UpdateSearchRow();
        }

        private void HolderSelected(Holder holder)
        {
            Action.Holder = holder;
        }

        private void SetupNotesRow()
        {
            // Each change to the notes is written to Action without a Validate call, since notes
            // do not affect CanContinue.
            Adapter.Notes = new Input<string>(Action.Notes, notes =>
            {
                Action.Notes = notes;
            });
            Adapter.NotesLabel = LocalizableStrings.LabelNotes;
        }

        private void UpdateSearchRow()
        {
            customerSearchRow.DisplayText = Action.Holder?.DisplayName;
            customerSearchRow.SecondaryText = GetSecondaryText(Action.Holder?.ShipToAddressId);
        }

        private List<string> GetSecondaryText(int? shipToAddressId)
        {
            // Returns null, meaning no secondary text, when the holder has no ship-to address id.
            // It returns null as well when the repository finds no address for that id. Otherwise
            // it returns the address's PodDisplayAddress lines.
            if(shipToAddressId.DoesNotHaveValue())
            {
                return null;
            }

            var shipToAddress = addressRepository.Get(shipToAddressId.Value);
            return shipToAddress?.PodDisplayAddress;
        }

        private void Validate()
        {
            Adapter.CanContinue = Action.Holder != null;
        }
    }
}
