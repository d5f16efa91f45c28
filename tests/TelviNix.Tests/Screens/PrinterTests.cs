using System.Text;
using Android.Bluetooth;
using TelviNix.Devices;
using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Localization;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs of the printer settings in the drawer: the label printer found at the address entered, the
/// receipt printer found over Bluetooth with its type, and each one's test page reaching the printer.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class PrinterTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    private static IPreferencesManager Preferences => IoC.Resolve<IPreferencesManager>();

    public void Dispose()
    {
        Preferences.AuthenticationSession = null;
        Preferences.SetLabelPrinterAsync(null).Wait();
        Preferences.SetReceiptPrinterAsync(null).Wait();
        server.Dispose();
    }

    [Fact]
    public void TheLabelPrinterAtTheEnteredAddressPrintsTheTestLabel()
    {
        using var printer = new NetworkPrinterStandIn();
        server.Api.Store.DeviceConfig.LotLabelZPL = "^XA^FD{LotNumber}^FS^XZ";
        app.SignIn(server);
        app.Menu("Label printer");

        app.Tap("layoutPrimary");
        app.Type("tcp_device_ip_address", "300.1.2.3");
        app.Type("tcp_device_port", printer.Port.ToString());
        app.Tap("tcp_device_done");
        Assert.Contains($"[tcp_device_warning] {LocalizableStrings.InvalidIpAddressWarning}", app.Screen);
        app.Type("tcp_device_ip_address", printer.IpAddress);
        app.Tap("tcp_device_done");
        Assert.True(app.Tap("printer_test"));

        Assert.Contains($"toast: {LocalizableStrings.PrintJobCompletedMessage}", app.Screen);
        Assert.Contains($"^XA^FD{LocalizableStrings.LotLabelTestPrintJobLotNumber}^FS^XZ", Encoding.ASCII.GetString(printer.Received));
    }

    [Fact]
    public void AReceiptPrinterFoundNearbyPrintsTheTestReceipt()
    {
        app.SignIn(server);
        app.Menu("Receipt printer");

        app.Tap("layoutPrimary");
        Assert.Contains($"1. {BluetoothPrinterStandIn.Name} | {BluetoothPrinterStandIn.Address}", app.Screen);
        app.Menu("Done");
        app.Tap("searchable_list_items", 2);
        app.Menu("Done");
        var printed = BluetoothPrinterStandIn.Received.Length;
        Assert.True(app.Tap("printer_test"));

        Assert.Equal(BluetoothPrinterStandIn.Address, Preferences.ReceiptPrinter.Address);
        Assert.Contains($"toast: {LocalizableStrings.PrintJobCompletedMessage}", app.Screen);
        Assert.Contains(LocalizableStrings.PrinterTestMessage, Encoding.ASCII.GetString(BluetoothPrinterStandIn.Received[printed..]));

        // The same printer as the Toshiba type: the app asks whether it is ready first, and whether it issued the page.
        app.Tap("layoutPrimary");
        app.Menu("Done");
        app.Tap("searchable_list_items", 1);
        app.Menu("Done");
        printed = BluetoothPrinterStandIn.Received.Length;
        Assert.True(app.Tap("printer_test"));

        Assert.Equal(PrinterLanguage.Toshiba, Preferences.ReceiptPrinter.PrinterLanguage);
        Assert.Contains($"toast: {LocalizableStrings.PrintJobCompletedMessage}", app.Screen);
        Assert.Contains(LocalizableStrings.PrinterTestMessage, Encoding.ASCII.GetString(BluetoothPrinterStandIn.Received[printed..]));
    }
}
