using System.Text.RegularExpressions;
using TelviNix.Mobile;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs: the driver loads cylinders onto the truck chosen in the home drawer, amends the truck's inventory and prints
/// its manifest (on the Bluetooth printer), and unloads them at the branch (by trip, an unknown one classified); the
/// branch sorts a trip chosen from
/// its trips, which is then loaded by its number, each
/// scan checked with the server, through the real screens; the sync brings the record to the server (one of its own
/// for each test), which then keeps the cylinders on the truck, or back at the branch.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class TruckTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();
    public void Dispose()
    {
        app.SignOutAsDriver();
        IoC.Resolve<IPreferencesManager>().SetReceiptPrinterAsync(null).Wait();
        server.Dispose();
    }

    [Fact]
    public void ScannedCylindersLoadedOntoTheDrawersTruckAreOnTheTruckAfterTheSync()
    {
        app.SignInAsDriver(server);

        app.OpenAction("Load Truck");
        app.Scan("A1");
        app.Scan("NOPE");
        var unknown = app.Screen;
        app.Scan("C3");
        app.Tap("load_items_review");
        var review = app.Screen;
        app.Menu("Done");
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");

        Assert.Contains("toast: " + LocalizableStrings.AssetLookupAssetNotFoundMessage, unknown);
        Assert.Contains("A1 | Oxygen 20 l", review);
        Assert.Contains("C3 | Argon 50 l", review);
        Assert.DoesNotContain(LocalizableStrings.ModeReturn, review);
        var load = Assert.Single(server.Api.Received<TruckLoad>());
        Assert.Equal((2, 1), (load.TruckTId, load.LocationTId));
        Assert.Equal(["A1", "C3"], load.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.Equal(2, server.Api.Store.Assets.Single(a => a.TrackNum == "C3").LocationId);
    }

    /// <summary>
    /// Add product: LN180, which takes lot numbers on load, with 2 of the seed's lot L1003 (12 is more than the
    /// device's 10 at a time); the scanned A1's line is raised to 3, so 2 more OX20 are loaded without lots.
    /// </summary>
    [Fact]
    public void AProductAddedWithItsLotAndALineRaisedByHandReachTheServerWithTheLoad()
    {
        app.SignInAsDriver(server);

        app.OpenAction("Load Truck");
        app.Scan("A1");
        app.Tap("load_items_add");
        app.Tap("searchable_list_items", 3);
        app.Menu("Next");
        app.Type("load_quantity_ship", "12");
        app.Menu("Next");
        var tooMany = app.Screen;
        app.Type("load_quantity_ship", "2");
        app.Menu("Next");
        app.Type("product_code_lot_number", "L1003");
        app.Tap("product_code_lot_number_add");
        app.Menu("Next");
        app.Tap("AssignedQuantityPlus");
        app.Tap("AssignedQuantityPlus");
        app.Menu("Done");
        app.Tap("load_items_list", 1);
        app.Tap("load_quantity_ship_increment");
        app.Tap("load_quantity_ship_increment");
        var raised = app.Screen;
        app.Menu("Done");
        var lines = app.Screen;
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");

        Assert.Contains("[load_quantity_warning] " + LocalizableStrings.ShipQuantityExceedsMaximumMessageX0.FormatUsing(10), tooMany);
        Assert.Contains("menu: [Next]", tooMany);
        Assert.Contains("menu: [Done]", raised);
        Assert.Contains("1. OX20 | 3\n    2. LN180 | 2", lines.ReplaceLineEndings("\n"));
        var load = Assert.Single(server.Api.Received<TruckLoad>());
        Assert.Equal(["A1"], load.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.Equal([(3, 2, null), (7, 2, "L1003")], load.Assets.NotScanned.Select(n => (n.ProductCodeTId, n.Quantity, n.LotNumber)));
    }

    [Fact]
    public void CylindersUnloadedFromTheTruckAreBackAtTheBranchAfterTheSync()
    {
        app.SignInAsDriver(server);

        app.OpenAction("Unload Truck");
        var expected = app.Screen;
        app.Scan("E5");
        app.Scan("ZZ8");
        app.Scan("A1");
        var counted = app.Screen;
        app.Tap("load_items_review");
        app.Back();
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");

        Assert.Contains("1. OX20 | 1 | 0", expected);
        Assert.Contains("1. OX20 | 1 | 2", counted);
        var unload = Assert.Single(server.Api.Received<TruckUnload>());
        Assert.Equal((2, 1), (unload.TruckTId, unload.LocationTId));
        Assert.Equal(["E5", "ZZ8", "A1"], unload.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.Equal(1, server.Api.Store.Assets.Single(a => a.TrackNum == "E5").LocationId);
    }

    [Fact]
    public void ATripSortedAtTheBranchIsLoadedOntoItsTruckByItsTripNumber()
    {
        server.Api.Store.DeviceConfig.TruckLoadType = TruckLoadTypes.OnlineWithTripNumber;
        var assets = server.Api.Store.Assets;
        var trip = server.Api.Store.Trips.Single(t => t.TripNumber == "TRIP1");
        (trip.PickedAssetIds, trip.IsSortClosed) = ([assets.Single(a => a.TrackNum == "A1").Id, assets.Single(a => a.TrackNum == "C3").Id], true);
        app.SignInAsDriver(server);

        app.OpenAction("Load Truck");
        app.Tap("searchable_list_items", 1);
        app.Tap("bottom_action_bar_right");
        var lines = app.Screen;
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");

        Assert.Contains("1. AR50 | 1 | 1\n    2. OX20 | 2 | 1\n    3. REG | 1 | 0", lines.ReplaceLineEndings("\n"));
        var load = Assert.Single(server.Api.Received<TruckLoad>());
        Assert.Equal(2, load.TruckTId);
        Assert.Equal(trip.PickedAssetIds, load.Assets.Tagged.Select(a => a.TId ?? 0));
        Assert.Equal([2, 2], assets.Where(a => trip.PickedAssetIds.Contains(a.Id)).Select(a => a.LocationId));
    }

    [Fact]
    public void AnUnknownCylinderUnloadedFromATripIsClassifiedAndReachesTheBranchWithTheOthers()
    {
        server.Api.Store.DeviceConfig.TruckLoadType = TruckLoadTypes.OnlineWithTripNumber;
        server.Api.Store.DeviceConfig.UseUnloadTruckReconciliation = true;
        app.SignInAsDriver(server);

        app.OpenAction("Unload Truck");
        app.Tap("searchable_list_items", 1);
        app.Tap("bottom_action_bar_right");
        app.Scan("E5");
        app.Scan("ZZ9");
        var classify = app.Screen;
        app.Tap("same_as_last_yes");
        var reconciled = app.Screen;
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");

        Assert.Contains("[same_as_last_current_asset] ZZ9", classify);
        Assert.Contains("1. OX20 | 1 | 2", reconciled);
        var unload = Assert.Single(server.Api.Received<TruckUnload>());
        Assert.Equal(["E5", "ZZ9"], unload.Assets.Tagged.Select(a => a.Tag.Value));
        Assert.Equal([1, 1], server.Api.Store.Assets.Where(a => a.TrackNum is "E5" or "ZZ9").Select(a => a.LocationId));
    }

    [Fact]
    public void ATripSortedShortOfItsOrdersIsClosedOnTheServerWithTheReasonOfEachShortLine()
    {
        app.SignInAsDriver(server);

        app.OpenAction("Sort Trip");
        var trips = app.Screen;
        app.Tap("searchable_list_items", 1);
        app.Tap("bottom_action_bar_right");
        app.Scan("A1");
        app.Scan("F6");
        var notOrdered = app.Screen;
        app.Dialog(LocalizableStrings.Ok);
        app.Scan("C3");
        app.Tap("load_items_review");
        var review = app.Screen;
        app.Back();
        app.Tap("bottom_action_bar_right");
        var notMatching = app.Screen;
        app.Tap("load_items_list", 1);
        app.Tap("reason_code_list", 1);
        app.Tap("load_items_list", 2);
        app.Tap("reason_code_list", 1);
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");

        Assert.Contains("1. TRIP1 | Truck 1", trips);
        Assert.Contains(LocalizableStrings.CantAddToSortTripNoMatchingProductCode, notOrdered);
        Assert.Contains("2. A1 | OX20\n    3. C3 | AR50", review.ReplaceLineEndings("\n"));
        Assert.Contains("1. OX20 | 2 | 1\n    2. REG | 1 | 0", notMatching.ReplaceLineEndings("\n"));
        var sort = Assert.Single(server.Api.Received<CreateSortTripRecord>());
        Assert.Equal(("TRIP1", 1), (sort.TripNumber, sort.LocationTId));
        Assert.Equal([(3, 3, null), (3, null, 20)], sort.DifferenceReasonCodes.Select(r => (r.ReasonCodeTId, r.ProductCodeTId, r.HardGoodProductCodeTId)));
    }

    [Fact]
    public void ACylinderWhoseRequiredReclassifyIsDeclinedIsNotPickedOntoTheTrip()
    {
        server.Api.Store.DeviceConfig.AllowReclassificationDuringSortTrip = true;
        app.SignInAsDriver(server);

        app.OpenAction("Sort Trip");
        app.Tap("searchable_list_items", 1);
        app.Tap("bottom_action_bar_right");
        app.Scan("F6");
        var prompt = app.Screen;
        app.Dialog(LocalizableStrings.No);
        app.Tap("load_items_review");
        var review = app.Screen;
        app.Back();
        app.Menu("Pause");

        Assert.Contains(LocalizableStrings.AssetProductCodeDoesNotMatchReclassificationRequired, prompt);
        Assert.DoesNotContain("F6", review);
    }

    /// <summary>
    /// The start of the inventory jobs: the driver signed in, C3 loaded onto the truck and synced.
    /// </summary>
    private void SignInWithC3OnTheTruck()
    {
        app.SignInAsDriver(server);
        app.OpenAction("Load Truck");
        app.Scan("C3");
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");
    }

    [Fact]
    public void TwoCylindersAddedToTheTrucksInventoryReachTheServerAsAnAmendment()
    {
        SignInWithC3OnTheTruck();
        app.OpenAction("Truck Load Inventory");
        app.Tap("truck_inventory_add");
        var choosing = app.Screen;
        app.Tap("searchable_list_items", 1);
        app.Menu("Next");
        app.Tap("amend_increment");
        app.Tap("amend_increment");
        app.Type("amend_reason", "two found");
        app.Menu("Done");
        var inventory = app.Screen;
        app.Tap("bottom_action_bar_left");
        app.Tap("home_sync_button");

        Assert.Contains("menu: [Next (disabled)]", choosing);
        Assert.Contains("1. AR50 | 3", inventory);
        var amend = Assert.Single(server.Api.Received<AmendTruckLoad>());
        Assert.Equal((2, "two found"), (amend.TruckTId, amend.RecordNote));
        Assert.Equal((5, 2), (Assert.Single(amend.NotScannedAssets).ProductCodeTId, amend.NotScannedAssets[0].Quantity));
    }

    /// <summary>
    /// A count typed with decimals is refused with its warning; typed whole again, the warning goes and the amendment
    /// is saved.
    /// </summary>
    [Fact]
    public void AnAmendedCountTypedWithDecimalsIsTakenOnceTypedWhole()
    {
        SignInWithC3OnTheTruck();
        app.OpenAction("Truck Load Inventory");
        app.Tap("truck_inventory_add");
        app.Tap("searchable_list_items", 1);
        app.Menu("Next");
        app.Type("amend_quantity", "2.5");
        app.Menu("Done");
        var refused = app.Screen;
        app.Type("amend_quantity", "3");
        var whole = app.Screen;
        app.Menu("Done");
        app.Tap("bottom_action_bar_left");
        app.Tap("home_sync_button");

        var warning = "[amend_warning] " + LocalizableStrings.QuantityMaxDecimalPlacesAllowedMessage.FormatUsing(0);
        Assert.Contains(warning, refused);
        Assert.DoesNotContain(warning, whole);
        var amend = Assert.Single(server.Api.Received<AmendTruckLoad>());
        Assert.Equal((5, 2), (Assert.Single(amend.NotScannedAssets).ProductCodeTId, amend.NotScannedAssets[0].Quantity));
    }

    [Fact]
    public void TheTrucksManifestSignedByTheDriverReachesTheServer()
    {
        SignInWithC3OnTheTruck();
        app.OpenAction("Truck Load Inventory");
        app.Tap("truck_inventory_print");
        app.Type("manifest_signers_name", "Jo Driver");
        var manifest = app.Screen;
        app.ChooseReceiptPrinter();
        var printed = app.Print("manifest_print");
        app.Menu("Done");
        app.Tap("bottom_action_bar_left");
        app.Tap("home_sync_button");

        Assert.Contains("[manifest_signers_name] Jo Driver", manifest);
        Assert.All(new[] { "T1        Jo Driver", "AR50           1   0", "CYLINDERS      1" }, row => Assert.Contains($"^FD{row}^FS", printed));
        var print = Assert.Single(server.Api.Received<PrintTruckLoadManifest>());
        Assert.Equal((2, "<html><body>Truck manifest</body></html>"), (print.TruckTId, print.FormattedPrintContent));
        Assert.Equal((5, 1), (Assert.Single(print.NotScannedAssets).ProductCodeTId, print.NotScannedAssets[0].Quantity));
    }
}

/// <summary>
/// The start of the truck jobs: the driver "jo" signed in, scanning with the device's scanner and with the first
/// truck chosen in the home drawer; an action opened from the home screen's list by its name.
/// </summary>
public static class TruckScreens
{
    public static void SignInAsDriver(this AndroidApp app, AppServer server)
    {
        app.SignIn(server);
        // As the app's barcode scan check leaves them after a scan with the device's DataWedge scanner.
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.PreferredScanMethod = PreferredScanMethods.Hardware;
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.ZebraDataWedge;
        app.Tap("drawer_inventory_location");
        app.Tap("searchable_list_items", 1);
        app.Menu("Done");
    }

    /// <summary>The tests after these start with no session and the app's default (camera) scanning.</summary>
    public static void SignOutAsDriver(this AndroidApp app)
    {
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.AuthenticationSession = null;
        (preferences.PreferredScanMethod, preferences.BarcodeHardwareScannerType) = (PreferredScanMethods.Camera, default);
    }

    public static void OpenAction(this AndroidApp app, string name) =>
        app.Tap("home_action_page_actions", int.Parse(Regex.Match(app.Screen, $@"(\d+)\. {name}\r?\n").Groups[1].Value));
}
