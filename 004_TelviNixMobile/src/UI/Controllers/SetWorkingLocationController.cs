/*
 * Runs a modal for choosing the user's working location from a searchable list of locations,
 * excluding those with limited permission. The session's default location id is read at
 * initialization and compared on Done. An unchanged choice only shows a toast, while a new choice
 * made online sets an app-data flag, stores the id in the session and publishes a database sync
 * message. Item taps and hardware scans both go through the list component, and network changes
 * turn selection and the instructions on or off.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Messages;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SetWorkingLocationController : BaseModalController<ISetWorkingLocationAdapter, SetWorkingLocationController>
    {
        private readonly IPreferencesManager preferencesManager;
        private SearchableListComponentController searchableListComponent;

        private Location selectedLocation;
        /// <summary>
        /// Read once in InitializeAsync and not refreshed afterwards.
        /// </summary>
        private int? initialLocationId;

        public SetWorkingLocationController(ISetWorkingLocationAdapter adapter)
            : base(adapter)
        {
            this.preferencesManager = IoC.Resolve<IPreferencesManager>();
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();
            initialLocationId = preferencesManager.AuthenticationSession.DefaultLocationTId;

            Adapter.ViewTitle = LocalizableStrings.ViewTitleSetWorkingLocation;
            Adapter.Done = Save;
            Adapter.Cancel = Cancel;
            Adapter.Instructions = GetInstructions();

            searchableListComponent = new SearchableListComponentController(
                Adapter.SearchableListComponent,
                Adapter,
                SearchOptions.AllLocations(includeLimitedPermissionLocations: false)
            );

            await searchableListComponent.Initialize(onItemSelected: ItemSelected);

            Validate();
        }

        private void Cancel()
        {
            Adapter.CancelAndDismiss();
        }

        private static string GetInstructions()
        {
            return LocalizableStrings.LabelSetWorkingLocationInstructions;
        }

        private void ItemSelected(SearchItem item)
        {
            this.selectedLocation = item?.RawObject?.CastAs<Location>();
            Validate();
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            await searchableListComponent.HardwareScanReceived(value, tagType);
        }

        private void Validate()
        {
            // Done depends only on a selection existing; unlike the truck picker, no further
            // validity check is made.
            Adapter.EnableDone = this.selectedLocation != null;
        }

        /// <summary>
        /// Relies on Done being enabled only with a selection, because selectedLocation is
        /// dereferenced at once. Example: with an initial id of 7, picking TId 7 shows the toast;
        /// picking 9 while online stores 9 and publishes a sync. Offline, a changed choice is not
        /// saved, yet the modal still dismisses.
        /// </summary>
        private void Save()
		{
            // This is a nullable comparison, so if both the initial id and the location's TId are
            // null they count as unchanged.
            if (selectedLocation.TId == this.initialLocationId)
            {
                Adapter.ShowToast(
                    LocalizableStrings.ItemUnchangedMessage.FormatUsing(this.selectedLocation.Name)
                );
            }
            else if (this.IsOnline())
            {
                IoC.Resolve<AppData>().Set("UpdateWorkingLocation", true);
                var session = this.preferencesManager.AuthenticationSession;
                session.DefaultLocationTId = this.selectedLocation?.TId;
                this.preferencesManager.AuthenticationSession = session;

                IoC.Resolve<MessageQueue>().Publish(new DatabaseSyncMessage
                {
                    Options = new DatabaseSyncOptions
                    {
                        ForceLiveUpdate = true,
                        ForceReferenceUpdate = true,
                        PreserveLocalWorkingLocation = true
                    }
                });
            }

            Adapter.CancelAndDismiss();
        }

        protected override async Task OnNetworkConnected()
        {
            await base.OnNetworkConnected();
            EnableLocationSelection();
        }

        protected override async Task OnNetworkDisconnected()
        {
            await base.OnNetworkDisconnected();
            DisableLocationSelection();
        }

        private void EnableLocationSelection()
        {
            Adapter.LocationSelectionEnabled = true;

            Adapter.Instructions = GetInstructions();
        }

        /// <summary>
        /// The instructions are blanked while offline and restored by EnableLocationSelection when
        /// the network returns.
        /// </summary>
        private void DisableLocationSelection()
        {
            Adapter.LocationSelectionEnabled = false;

            Adapter.Instructions = string.Empty;
        }
    }
}
