/*
 * Runs a modal where the user picks a truck from a searchable list and saves it as the session's
 * inventory location. Initialization wires Done and Cancel, builds the list component and sends
 * its selections and hardware scans into the truck field, while Validate enables Done only for a
 * valid truck. On Done the path depends on the paperless delivery flag: standard delivery writes
 * the truck into the session, and paperless delivery publishes a database sync message that
 * carries the old and new locations. Network changes turn selection and the instructions on or
 * off.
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
	public class DrawerSelectTruckController : BaseModalController<IDrawerSelectTruckAdapter, DrawerSelectTruckController>
	{
		private readonly IPreferencesManager preferencesManager;
		private readonly IDeviceConfigManager deviceConfigManager;
		private SearchableListComponentController searchableListComponent;
		private Truck truck;
		private bool isPaperlessDeliveryEnabled;

		public DrawerSelectTruckController(IDrawerSelectTruckAdapter adapter)
			: base(adapter)
		{
			this.preferencesManager = IoC.Resolve<IPreferencesManager>();
			this.deviceConfigManager = IoC.Resolve<IDeviceConfigManager>();
		}

		protected override async Task InitializeAsync()
		{
			Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

			await base.InitializeAsync();

			// This cached value only feeds GetInstructions; Save reads the flag again from the
			// current config.
			this.isPaperlessDeliveryEnabled = this.deviceConfigManager.Current.IsPaperlessDeliveryFeatureEnabled;

			Adapter.ViewTitle = LocalizableStrings.ViewTitleSelectTruck;
			Adapter.Done = Save;
			Adapter.Cancel = Cancel;
			Adapter.Instructions = GetInstructions();

			searchableListComponent = new SearchableListComponentController(
				Adapter.SearchableListComponent,
				Adapter,
				SearchOptions.Trucks(required: false)
			);

			// Validate runs after the list is ready, and since truck is still null, Done starts
			// disabled.
			await searchableListComponent.Initialize(onItemSelected: ItemSelected);

			Validate();
		}

		/// <summary>
		/// Returns empty text when paperless delivery is off, so the instructions area stays blank.
		/// </summary>
		private string GetInstructions()
		{
			if (!isPaperlessDeliveryEnabled)
			{
				return String.Empty;
			}

			return LocalizableStrings.LabelSetInventoryLocationInstructions;
		}

		protected override async Task OnNetworkConnected()
		{
			await base.OnNetworkConnected();
			EnableTruckSelection();
		}

		protected override async Task OnNetworkDisconnected()
		{
			await base.OnNetworkDisconnected();
			DisableTruckSelection();
		}

		private void EnableTruckSelection()
		{
			Adapter.TruckSelectionEnabled = true;

			Adapter.Instructions = GetInstructions();
		}

		private void DisableTruckSelection()
		{
			Adapter.TruckSelectionEnabled = false;

			Adapter.Instructions = string.Empty;
		}

		protected override async Task RefreshAsync()
		{
			await base.RefreshAsync();
			Validate();
		}

		protected override async Task HardwareScanReceived(string value, TagType tagType)
		{
			await searchableListComponent.HardwareScanReceived(value, tagType);
		}

		private void ItemSelected(SearchItem item)
		{
			// A null item or raw object leaves truck null, which disables Done.
			truck = item?.RawObject?.CastAs<Location>().ConvertToTruck();
			Validate();
		}

		private void Validate()
		{
			Adapter.EnableDone = truck != null && truck.IsValid();
		}

		/// <summary>
		/// Done is enabled only after Validate finds a valid truck, so truck is non-null here. The
		/// modal is dismissed on every path, even when the paperless branch finds the location
		/// unchanged.
		/// </summary>
		private void Save()
		{
			if (deviceConfigManager.Current.IsPaperlessDeliveryFeatureEnabled)
			{
				SaveForPaperlessDelivery();
			}
			else
			{
				SaveForStandardDelivery();
			}

			Adapter.CancelAndDismiss();
		}

		private void Cancel()
		{
			Adapter.CancelAndDismiss();
		}

		private void SaveForStandardDelivery()
		{
			// The session is read, changed and assigned back, so the preferences setter receives
			// the new inventory location.
			truck.DateSelected = DateTime.UtcNow;
			AuthenticationSession session = this.preferencesManager.AuthenticationSession;
			session.InventoryLocation = truck;
			this.preferencesManager.AuthenticationSession = session;
		}

		private void SaveForPaperlessDelivery()
		{
			Location oldInventoryLocation = preferencesManager.AuthenticationSession.InventoryLocation;
			// If the TId matches the current location, only a toast is shown and no sync is
			// published; with no previous location the sync is always published.
			if (oldInventoryLocation != null && truck.TId == oldInventoryLocation.TId)
			{
				Adapter.ShowToast(
					LocalizableStrings.ItemUnchangedMessage.FormatUsing(oldInventoryLocation.Name)
				);
				return;
			}

			IoC.Resolve<MessageQueue>().Publish(new DatabaseSyncMessage
			{
				Options = new DatabaseSyncOptions
				{
					ForceReferenceUpdate = true,
					ForceLiveUpdate = true,
					NewInventoryLocation = truck,
					OldInventoryLocation = oldInventoryLocation
				}
			});
		}
	}
}
