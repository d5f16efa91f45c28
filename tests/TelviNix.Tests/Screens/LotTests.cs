using System.Net;
using System.Net.Sockets;
using System.Text;
using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs: the filler closes a product lot, records a lot number on a generic action, previews a lot label, reprints a lot's labels with a
/// reason and prints a lot's labels (chosen by a scanned cylinder or from the list, so many of each) or all the labels of a cylinder's
/// fill, on the label printer whose address is entered on the way, and removes cylinders from their lot with a reason,
/// from the home screen through the real screens to what the printer and the server receive.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class LotTests(AndroidApp app) : IDisposable
{
    private const string LabelTemplate = "^XA^FD{LotNumberWithLabel}^FS^FD{Counter}^FS^XZ";

    private readonly AppServer server = new();
    private readonly LabelPrinter printer = new();

    public void Dispose()
    {
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.AuthenticationSession = null;
        preferences.PreferredScanMethod = "camera";
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.None;
        preferences.SetLabelPrinterAsync(null).Wait();
        preferences.SetSecretModeEnabledAsync(false).Wait();
        printer.Dispose();
        server.Dispose();
    }

    /// <summary>Signs in and starts the action, with the device's DataWedge scanner as the way to scan.</summary>
    private void Start(string action)
    {
        app.SignIn(server);
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.PreferredScanMethod = "hardware";
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.ZebraDataWedge;
        Assert.True(app.TapAction(action));
    }

    private void Next() => Assert.True(app.Tap("bottom_action_bar_right"));

    /// <summary>Prints, giving the label printer's address when the app asks for it.</summary>
    private void Print()
    {
        app.Tap("print_labels_print");
        app.Type("tcp_device_ip_address", "127.0.0.1");
        app.Type("tcp_device_port", printer.Port.ToString());
        app.Tap("tcp_device_done");
        app.Wait();
    }

    [Fact]
    public void AClosedProductLotIsClosedOnTheServer()
    {
        Start("Close Product Lot");
        Assert.Contains("Next (disabled)", app.Screen);
        app.Tap("product_lot_list", 2);
        Next();
        Assert.Contains("[product_lot_number] Lot number: L1001", app.Screen);
        Next();

        Assert.Equal([false, true], server.Api.Store.Lots.Where(l => l.LotNumber is "L1001" or "L1002").OrderBy(l => l.LotNumber).Select(l => l.IsOpen));
    }

    /// <summary>On the seed as shipped: A1 is the one cylinder that carries the lot number L1001.</summary>
    [Fact]
    public void TheChosenNumberOfALotsLabelsIsPrintedAndRecorded()
    {
        Start("Print Lot Labels");
        Assert.Contains("Next (disabled)", app.Screen);
        app.Scan("A1");
        Next();
        Assert.Contains("[print_labels_print] Print (disabled)", app.Screen);
        app.Tap("IncrementPrintQuantity");
        app.Tap("IncrementPrintQuantity");
        Print();

        Assert.Contains("^XA^FO30,30^A0N,40^FDOX20^FS^FO30,80^A0N,30^FDLot: L1001^FS^XZ", printer.Received);
        var printed = Assert.Single(server.Api.Received<LotPrintedRequest>());
        Assert.Equal(("L1001", 1), (printed.RampLot, Assert.Single(printed.PrintedProducts).PrintQuantity));
    }

    [Fact]
    public void AReprintOfALotsLabelsIsRecordedWithItsReason()
    {
        server.Api.Store.DeviceConfig.LotLabelZPL = LabelTemplate;
        server.Api.Store.Lots.Single(l => l.LotNumber == "L1001").PrintedLabels = 2;
        Start("Print Lot Labels");
        app.Scan("A1");
        Next();
        app.Tap("IncrementReprintQuantity");
        app.Tap("ReprintReason");
        app.Tap("searchable_list_items", 2);
        app.Menu("Next");
        app.Type("enter_text_value", "Smudged in the rain");
        app.Menu("Done");
        Print();

        Assert.Contains("^XA^FDLot: L1001^FS^FD1 of 1^FS^XZ", printer.Received);
        var reprinted = Assert.Single(Assert.Single(server.Api.Received<LotReprintedRequest>()).PrintedProducts);
        Assert.Equal((1, "Other", "Smudged in the rain"), (reprinted.PrintQuantity, reprinted.Reason, reprinted.OtherReason));
    }

    [Fact]
    public void TheLabelPreviewShowsTheLotLabelAboutToBePrinted()
    {
        server.Api.Store.DeviceConfig.LotLabelZPL = LabelTemplate;
        Start("Print Lot Labels");
        IoC.Resolve<IPreferencesManager>().SetSecretModeEnabledAsync(true).Wait();
        app.Scan("A1");
        Next();
        app.Tap("IncrementPrintQuantity");
        Assert.True(app.LongPress());
        Assert.True(app.Dialog(LocalizableStrings.PreviewSampleLabels));
        Assert.StartsWith("== ViewZplActivity: " + LocalizableStrings.PreviewSampleLabels, app.Screen);
    }

    [Fact]
    public void AGenericActionStampsItsRequiredLotNumberAndExpirationDateOnTheCylinders()
    {
        var leakTest = server.Api.Store.MobileActions.Single(a => a.TId == 50000);
        leakTest.AdditionalScreens = "LotNumbers(required)";
        leakTest.GenericConfigJson = """{"LotNumberFormat": "^L\\d{4}$", "CollectExpirationDate": true}""";
        Start("Leak Test");
        Assert.Contains("Next (disabled)", app.Screen);
        app.Type("lot_number_value", "X1");
        Assert.Contains("[lot_number_warning] " + LocalizableStrings.InvalidLotNumberErrorMessage, app.Screen);
        app.Type("lot_number_value", "L2002");
        app.Type("lot_expiration_date", new DateTime(2030, 5, 1).ToShortDateString());
        Next();
        app.Scan("A1");
        app.Scan("E5");
        Next();
        app.Tap("home_sync_button");
        app.Wait();

        Assert.All(server.Api.Store.Assets.Where(a => a.TrackNum is "A1" or "E5"), a => Assert.Equal(("L2002", "2030-05-01"), (a.LotNumber, a.ExpDate)));
    }

    [Fact]
    public void ALotChosenFromTheListHasItsLabelsPrinted()
    {
        server.Api.Store.DeviceConfig.LotLabelZPL = LabelTemplate;
        server.Api.Store.DeviceConfig.EnableNonHolderNSAssetsDuringFill = true;
        var (older, newer) = (server.Api.Store.Lots.Single(l => l.LotNumber == "L1001"), server.Api.Store.Lots.Single(l => l.LotNumber == "L1002"));
        (older.InUse, older.Created, newer.InUse) = (true, DateTime.UtcNow.AddHours(-2), true);
        server.Api.Store.Assets.Single(a => a.TrackNum == "C3").LotNumber = newer.LotNumber;
        Start("Print Lot Labels");
        Next();
        Assert.Contains("Next (disabled)", app.Screen);
        app.Tap("select_lot_list", 2);
        Next();
        app.Tap("IncrementPrintQuantity");
        Print();

        Assert.Contains("^XA^FDLot: L1001^FS^FD1 of 1^FS^XZ", printer.Received);
        var printed = Assert.Single(server.Api.Received<LotPrintedRequest>());
        Assert.Equal(("L1001", 1), (printed.RampLot, Assert.Single(printed.PrintedProducts).PrintQuantity));
    }

    [Fact]
    public void AllTheLabelsOfACylindersFillArePrinted()
    {
        server.Api.Store.DeviceConfig.LotLabelZPL = LabelTemplate;
        server.Api.Store.DeviceConfig.PrintLotLabelsActionMode = LotLabelPrintingMode.AllLotLabels;
        Start("Fill");
        app.Scan("A1");
        app.Scan("J10");
        Next();
        Next();
        app.Tap("home_sync_button");
        app.Wait();
        Assert.True(app.TapAction("Print Lot Labels"));
        app.Scan("A1");
        Assert.Contains("OX20: 2", app.Screen);
        Next();
        Print();

        Assert.Equal(2, printer.Received.Split("^XA^FDLot: L1001^FS").Length - 1);
        Assert.Equal(2, Assert.Single(Assert.Single(server.Api.Received<LotPrintedRequest>()).PrintedProducts).PrintQuantity);
    }

    [Fact]
    public void CylindersRemovedFromTheirLotLeaveItOnTheServerWithTheReasonAndAnUnknownTagIsRefused()
    {
        server.Api.Store.DeviceConfig.EnableAssetLookupOnTAMobile7 = true;
        server.Api.Store.Assets.Single(a => a.TrackNum == "J10").LotNumber = "L1001";
        Start("Remove From Lot");
        app.Tap("custom_asset_info_option_reason");
        app.Tap("searchable_list_items", 2);
        Next();
        Assert.True(app.Dialog(LocalizableStrings.Yes));
        app.Scan("A1");
        app.Scan("ZZ9");
        app.Scan("J10");
        Assert.Contains("[enter_assets_count] 2", app.Screen);
        Next();
        app.Tap("home_sync_button");
        app.Wait();

        Assert.All(server.Api.Store.Assets.Where(a => a.TrackNum is "A1" or "J10"), a => Assert.Null(a.LotNumber));
        var reason = Assert.Single(Assert.Single(server.Api.Received<CreateRemoveLotRecord>()).DynamicFormEntries);
        Assert.Equal((5000077, "4"), (reason.FieldTId, reason.Value.Text));
    }

    /// <summary>
    /// A label printer on this machine's loopback: it keeps what each connection sends.
    /// </summary>
    private sealed class LabelPrinter : IDisposable
    {
        private readonly TcpListener listener = new(IPAddress.Loopback, 0);
        private readonly StringBuilder received = new();
        private int closed;

        public LabelPrinter()
        {
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    using var connection = await listener.AcceptTcpClientAsync();
                    var text = await new StreamReader(connection.GetStream()).ReadToEndAsync();
                    lock (received)
                    {
                        received.Append(text);
                    }

                    Interlocked.Increment(ref closed);
                }
            });
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>What was sent once the last connection closed (waiting for one for up to 10 seconds).</summary>
        public string Received
        {
            get
            {
                var until = DateTime.UtcNow.AddSeconds(10);
                while (closed == 0 && DateTime.UtcNow < until)
                {
                    Thread.Sleep(50);
                }

                lock (received)
                {
                    return received.ToString();
                }
            }
        }

        public void Dispose() => listener.Stop();
    }
}
