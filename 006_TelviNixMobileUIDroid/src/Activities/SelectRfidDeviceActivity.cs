/*
 * Shows the RFID device picker. OnCreate resolves shared AppData and preferences, loads the
 * layout, stores Generic, Zebra and Datalogic entries in AppData, disconnects the current hardware
 * scanner, and then hands this activity to a modal controller. The save menu button invokes the
 * Save action, which is assigned from outside.
 */
namespace TelviNix.Mobile.UI.Droid.Activities
{
	using System;
	using System.Collections.Generic;
	using Android.App;
	using Android.OS;
	using Android.Support.V7.Widget;
	using Android.Views;
	using Android.Widget;
	using Infrastructure;
	using Infrastructure.Interfaces;
	using Localization;
	using TelviNix.Mobile.UI.Adapters;
	using TelviNix.Mobile.UI.Controllers;
	using Widgets;

	[Activity]
	public class SelectRfidDeviceActivity : BaseActivity, ISelectRfidDeviceAdapter
	{
		private AppData appData;
		private IPreferencesManager preferencesManager;

		private ISearchableListComponentAdapter searchableListComponent;

		/// <summary>
		/// Finds the list view lazily. Before SetContentView nothing is found, and the null is not
		/// cached, so later reads look again.
		/// </summary>
		public ISearchableListComponentAdapter SearchableListComponent => this.searchableListComponent ?? (this.searchableListComponent = this.FindViewById<SearchableListComponent>(Resource.Id.searchable_list));

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			this.appData = IoC.Resolve<AppData>();
			this.preferencesManager = IoC.Resolve<IPreferencesManager>();
			this.SetupActionBar(true);
			this.SetContentView(Resource.Layout.select_rfid_device);

			this.appData.Set("rfidDevices", new List<RfidDeviceInfo> { new RfidDeviceInfo(RfidHardwareScannerType.Generic), new RfidDeviceInfo(RfidHardwareScannerType.Zebra), new RfidDeviceInfo(RfidHardwareScannerType.Datalogic) });

			DisconnectRfidScanner();

			// Runs last, after the layout, the device list and the disconnect are done.
			BaseModalController<ISelectRfidDeviceAdapter, SelectRfidDeviceController>.Create(this);
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			this.MenuInflater.Inflate(Resource.Menu.save, menu);
			
			var actionView = menu.FindItem(Resource.Id.action_save).ActionView;
			var actionButton = actionView.FindViewById<TextView>(Resource.Id.menu_save);
			// Save is read at click time, so it can be assigned after the menu exists.
			actionButton.Click += (sender, args) => this.Save();
			actionButton.Text = LocalizableStrings.MenuSave.ToUpper();

			return base.OnCreateOptionsMenu(menu);
		}

		private void DisconnectRfidScanner()
		{
			// Generic scanners stay connected; only Zebra or Datalogic scanners are disconnected.
			if ((this.preferencesManager.RfidHardwareScannerType == RfidHardwareScannerType.Zebra) || (this.preferencesManager.RfidHardwareScannerType == RfidHardwareScannerType.Datalogic))
			{
				IoC.Resolve<IRfidScanner>().Disconnect();
			}
		}

		public Action Save { get; set; }
	}
}
