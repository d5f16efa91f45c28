using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Receivers;

namespace TelviNix.Mobile.UI.Droid.Activities;

/// <summary>
/// Looks for Bluetooth printers in range (ScanPrinters) while it shows the progress; the devices
/// found go back to the screen that opened it.
/// </summary>
public class DiscoverBluetoothDevicesFragment : ProgressFragment, IDiscoverBluetoothDevicesAdapter
{
    private BluetoothDiscoveryReceiver discoveryReceiver;

    protected override string ViewTitle => LocalizableStrings.ViewTitleScanPrinter;

    protected override void SetUpController() => DiscoverBluetoothDevicesController.Create(this);

    public void RegisterBluetoothDiscoverEventHandler(IBluetoothDiscoveryEventHandler eventHandler)
    {
        discoveryReceiver = new BluetoothDiscoveryReceiver(eventHandler);
        Parent.RegisterReceiver(discoveryReceiver, BluetoothDiscoveryReceiver.IntentFilter);
    }

    public override void OnDestroy()
    {
        if (discoveryReceiver != null)
        {
            Parent.UnregisterReceiver(discoveryReceiver);
        }

        base.OnDestroy();
    }
}
