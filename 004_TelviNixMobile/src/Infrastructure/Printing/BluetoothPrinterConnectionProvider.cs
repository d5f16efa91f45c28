/*
 * Supplies printer connections over Bluetooth to a single address fixed at construction. It also
 * reports, through the adapter's Bluetooth provider, whether Bluetooth is disabled, and which
 * localized prompt to show when it is.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Adapters;
using L = TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Infrastructure.Printing;

public class BluetoothPrinterConnectionProvider : IPrinterConnectionProvider
{
    private readonly IAdapter adapter;
    private readonly string address;

    public BluetoothPrinterConnectionProvider(IAdapter adapter, string address)
    {
        this.adapter = adapter;
        this.address = address;
    }

    public bool IsConnectivityUnavailable => adapter.BluetoothProvider.IsBluetoothDisabled;

    public string ConnectivityUnavailablePrompt => L.BluetoothMustBeEnabled;

    /// <summary>
    /// Each call asks the adapter's Bluetooth provider for a new connection to the stored address.
    /// </summary>
    public IDeviceConnection CreateConnection()
    {
        return adapter.BluetoothProvider.GetBluetoothDeviceConnection(address);
    }
}
