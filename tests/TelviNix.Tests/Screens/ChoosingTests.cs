using System.Text.RegularExpressions;
using Android.App;
using TelviNix.Mobile;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs that choose a location, use state, customer, product code or ownership on the way (group F's
/// screens), from the action on the home screen to what the server keeps once the record is synced. Each
/// test has a server of its own, as the records change its assets.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class ChoosingTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    /// <summary>
    /// Signs out; an action that a test leaves open is cancelled, so that the next start doesn't recover it.
    /// </summary>
    public void Dispose()
    {
        app.Run(() =>
        {
            if (ActivityThread.CurrentActivity is IActionAdapter { Action: not null } screen)
            {
                WorkflowNavigation.CancelAction(screen);
            }
        });
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        server.Dispose();
    }

    /// <summary>Signs in, with the device's DataWedge scanner as the preferred way to scan.</summary>
    private void SignIn()
    {
        app.SignIn(server);
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.PreferredScanMethod = "hardware";
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.ZebraDataWedge;
    }

    /// <summary>Taps the home screen's action with this name.</summary>
    private void Start(string action) =>
        Assert.True(app.Tap("home_action_page_actions", Row(app.Screen, action)));

    /// <summary>The number of the shown row with this text.</summary>
    private static int Row(string screen, string text) =>
        int.Parse(Regex.Match(screen, $@"^\s+(\d+)\. {Regex.Escape(text)}( \(checked\))?$", RegexOptions.Multiline).Groups[1].Value);

    /// <summary>Taps the shown row with this text of the list.</summary>
    private void Choose(string list, string text) => Assert.True(app.Tap(list, Row(app.Screen, text)));

    private void Next() => Assert.True(app.Tap("bottom_action_bar_right"));

    private void ScanAssets(params string[] tags) => Assert.All(tags, tag => Assert.True(app.Scan(tag)));

    /// <summary>Saves the action on its last step and sends the record with the drawer's Sync.</summary>
    private void SaveAndSync()
    {
        Next();
        Assert.True(app.Menu("Sync"));
        app.Wait();
    }

    private AssetTable Asset(string tag) => server.Api.Store.Assets.Single(a => a.TrackNum == tag);

    [Fact]
    public void LocatingMovesTheScannedCylindersToTheChosenLocationAndUseState()
    {
        SignIn();
        Start("Locate");
        Assert.Contains("1. Main Branch (checked)", app.Screen);
        Choose("searchable_list_items", "North Branch");
        Next();
        Choose("use_state_list", "Full");
        Next();
        ScanAssets("A1", "C3");
        SaveAndSync();

        Assert.Equal(LocateUseState.ReadyForUse, Assert.Single(server.Api.Received<CreateLocateRecordByTId>()).UseState);
        Assert.All(new[] { Asset("A1"), Asset("C3") }, a => Assert.Equal((3, 2), (a.LocationId, a.UseStateId)));
    }

    [Fact]
    public void AGenericActionRecordsTheCustomerLocationProductCodeOwnershipAndUseStateOfItsScreens()
    {
        SignIn();
        Start("Cylinder Check");
        Assert.True(app.Scan("C99"));
        Assert.Contains("toast: " + LocalizableStrings.InvalidCustomerErrorMessage, app.Screen);
        Assert.Contains("[bottom_action_bar_right] Next (disabled)", app.Screen);
        Assert.True(app.Scan("C41"));
        Next();
        Choose("searchable_list_items", "North Branch");
        Next();
        Choose("searchable_list_items", "AR50 | Argon 50 l | Cylinders : Industrial gases : Cylinder 50 l");
        Next();
        Choose("searchable_list_items", "Customer");
        Next();
        Choose("use_state_list", "Full");
        Next();
        ScanAssets("A1", "C3");
        SaveAndSync();

        Assert.Equal(41, Assert.Single(server.Api.Received<CreateRecordSync>()).Customer.TId);
        Assert.All(new[] { Asset("A1"), Asset("C3") }, a => Assert.Equal((5, 2, 2, 3), (a.ProductCodeId, a.OwnershipId, a.UseStateId, a.LocationId)));
    }

    [Fact]
    public void MovingAssetsLeavesThemWithTheChosenCustomer()
    {
        SignIn();
        Start("Move Assets");
        Choose("searchable_list_items", "C42 - Cole Brewery");
        Next();
        ScanAssets("B2");
        SaveAndSync();

        Assert.Equal(42, Asset("B2").HolderId);
    }

    [Fact]
    public void SettingVolumesByFotKeepsTheVolumeEnteredForEachScannedCylinder()
    {
        SignIn();
        Start("Set Volume");
        Choose("searchable_list_items", "C40 - Acme Welding");
        Next();
        ScanAssets("B2");
        Assert.Contains("[collect_measurement_context] Enter volume for asset: B2 | OX20", app.Screen);
        Assert.True(app.Type("measurement_value", "12.5"));
        Assert.True(app.Tap("collect_measurement_done"));
        SaveAndSync();

        Assert.Equal(12.5m, Asset("B2").Volume);
    }

    [Fact]
    public void ReclassifyingGivesTheScannedCylindersTheChosenProductCode()
    {
        SignIn();
        Start("Reclassify");
        Assert.True(app.Type("searchable_list_search", "AR"));
        app.Wait();
        Choose("searchable_list_items", "AR50 | Argon 50 l | Cylinders : Industrial gases : Cylinder 50 l");
        Next();
        ScanAssets("A1");
        SaveAndSync();

        Assert.Equal(5, Asset("A1").ProductCodeId);
    }

    [Fact]
    public void ABulkTankOwnedByACustomerIsAddedAtTheCustomerItStandsAtWithItsCapacity()
    {
        SignIn();
        Start("Add Bulk Tank");
        Assert.True(app.Type("collect_serial_value", "BT-1"));
        Next();
        Assert.True(app.Tap("BtnNewAsset"));
        Assert.Contains("1. TANK3000 | Liquid oxygen tank 3000 l | Cryogenics : Liquid gases : Bulk tank (checked)", app.Screen);
        Next();
        Choose("searchable_list_items", "Customer");
        Next();
        Choose("searchable_list_items", "C40 - Acme Welding");
        Next();
        Assert.True(app.Tap("searchable_row"));
        Choose("searchable_list_items", "C41 - Bay Hospital");
        Assert.True(app.Type("measurement_value", "3000"));
        Next();
        var review = app.Screen;
        Assert.Contains("[review_owned_by_holder] Acme Welding", review);
        Assert.True(app.Scan("T77"));
        SaveAndSync();

        var tank = Assert.Single(Assert.Single(server.Api.Received<AddNewBulkTanks>()).Assets.Tagged);
        Assert.Equal(("T77", "BT1", 9, 40), (tank.Tag.Value, tank.SerialNumber, tank.ProductCode.TId, tank.OwnerHolderId));
        Assert.Equal((13, "3000"), tank.CustomProperties.Select(p => (p.TId, p.Value)).Single());
        Assert.Equal(41, Asset("T77").HolderId);
    }

    [Fact]
    public void AnUnknownCylinderUnloadedFromATruckIsClassifiedWithTheChosenProductCode()
    {
        var config = server.Api.Store.DeviceConfig;
        config.TruckLoadType = TruckLoadTypes.OnlineWithTripNumber;
        config.UseUnloadTruckReconciliation = true;
        config.EnableNSAssetsOnSort = true;
        config.MaxNSUserCanEnterAtATime = 5;
        SignIn();
        Start("Unload Truck");
        Assert.True(app.Tap("searchable_row"));
        Choose("searchable_list_items", "TRIP1");
        Next();
        Assert.True(app.Scan("ZZ77"));
        Assert.StartsWith("== SelectAssetProductCodeActivity", app.Screen);
        Choose("searchable_list_items", "AR50 | Argon 50 l | Cylinders : Industrial gases : Cylinder 50 l");
        Assert.True(app.Menu("Done"));

        var screen = app.Screen;
        Assert.StartsWith("== LoadItemsEnterAssetsActivity", screen);
        Assert.Contains("AR50 | 0 | 1", screen);
    }
}
