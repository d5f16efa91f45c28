/*
 * Runs a Bluetooth device scan inside a progress modal and turns the provider's callbacks into a
 * progress value and a result. InitializeAsync registers this controller as the discovery event
 * handler and then starts discovery. The provider reports back through the four On* callbacks,
 * which fill the shared result and dismiss the modal. If Bluetooth is disabled, the scan cannot
 * start, or an exception is thrown, the modal closes with BluetoothDiscoveryResult.Failed.
 */
using System.Linq;

using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Devices;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using static TelviNix.Mobile.IoC;

namespace TelviNix.Mobile.UI.Controllers
{
	public class DiscoverBluetoothDevicesController : ProgressModalController<DiscoverBluetoothDevicesController>, IBluetoothDiscoveryEventHandler
	{
		private readonly IDiscoverBluetoothDevicesAdapter bluetoothDiscoveryAdapter;
		/// <summary>
		/// Collects unique devices across OnDeviceFound calls and is the value handed back when
		/// discovery completes.
		/// </summary>
		private readonly BluetoothDiscoveryResult result = new BluetoothDiscoveryResult();

		private int devicesFound;

		public DiscoverBluetoothDevicesController(IDiscoverBluetoothDevicesAdapter adapter) : base(adapter)
		{
			bluetoothDiscoveryAdapter = adapter;
		}

		protected override async Task InitializeAsync()
		{
			await base.InitializeAsync();
			await DiscoverDevices();
		}

		private async Task DiscoverDevices()
		{
			try
			{
				// Registration comes before the disabled check and before discovery starts, so
				// callbacks raised once the scan begins reach this instance.
				bluetoothDiscoveryAdapter.RegisterBluetoothDiscoverEventHandler(this);

				var bluetoothProvider = bluetoothDiscoveryAdapter.BluetoothProvider;

				if (bluetoothProvider.IsBluetoothDisabled)
				{
					Adapter.ShowToast(LocalizableStrings.BluetoothMustBeEnabled);
					Adapter.SuccessAndDismiss(BluetoothDiscoveryResult.Failed);
					return;
				}

				// Any scan already running is stopped so a new one starts from a known state, and
				// progress is reset to zero.
				bluetoothProvider.StopDiscovery();
				ReportProgress(0);

				if (bluetoothProvider.DiscoverDevices())
				{
					result.Success = true;
				}
				else
				{
					await Adapter.ShowErrorMessageAsync(LocalizableStrings.CannotScanForBluetoothDevicesMessage, LocalizableStrings.CannotScanForBluetoothDevicesTitle);
					Adapter.SuccessAndDismiss(BluetoothDiscoveryResult.Failed);
				}
			}
			catch (Exception ex)
			{
				Resolve<IEventTracker>().TrackException(ex);
				Adapter.SuccessAndDismiss(BluetoothDiscoveryResult.Failed);
			}
		}

		public void OnDiscoveryStarted()
		{
			ReportProgress(25);
		}

		public void OnDeviceFound(BluetoothDeviceInfo bluetoothDevice)
		{
			// A device whose address is already listed is ignored and does not advance the counter
			// used for progress.
			if (result.Devices.Any(d => d.Address == bluetoothDevice.Address))
			{
				return;
			}

			result.Devices.Add(bluetoothDevice);
			// The first new device gives 50 and the third (counter 2) gives 60; once seven have
			// been counted, every further device reports 75.
			var progress = devicesFound < 7 ? 50 + devicesFound * 5 : 75;
			ReportProgress(progress);
			devicesFound++;
		}

		public void OnDiscoveryCompleted()
		{
			ReportProgress(75);
			result.Success = true;
			Adapter.PlaySound(Sound.DeviceDiscoveryCompleted);
			Adapter.SuccessAndDismiss(result);
		}

		public void OnStartDiscoveryFailed()
		{
			ReportProgress(75);
			Adapter.SuccessAndDismiss(BluetoothDiscoveryResult.Failed);
		}
	}
}
