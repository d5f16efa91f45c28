using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Job: the lab analyses a filled cylinder from the home screen through the real screens: keys in the lot, scans
/// the cylinder, tests the analyte that the post-fill rule of its product code requires (the analysis is not saved
/// while it is untested), signs, and syncs; the server keeps the analysis with its result and signature.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class AnalysisTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.AuthenticationSession = null;
        preferences.PreferredScanMethod = "camera";
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.None;
        server.Dispose();
    }

    private void Next() => Assert.True(app.Tap("bottom_action_bar_right"));

    [Fact]
    public void AnAnalysisReachesTheServerWithItsTestedAnalyteAndSignature()
    {
        server.Api.Store.DeviceConfig.IsSignatureCollectedDuringAnalysis = true;
        app.SignIn(server);
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.PreferredScanMethod = "hardware";
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.ZebraDataWedge;

        Assert.True(app.TapAction("Analyze"));
        Assert.Contains("[bottom_action_bar_right] Next (disabled)", app.Screen);
        Assert.True(app.Type("analysis_lot_number", "L1001"));
        Assert.True(app.Tap("analysis_methods", 1));
        Next();
        Assert.True(app.Scan("A1"));
        Next();
        Next();
        Assert.Contains("[analysis_summary_warning] " + LocalizableStrings.UntestedAnalytes, app.Screen);
        Assert.True(app.Tap("analysis_summary_entries", 1));
        Assert.True(app.Tap("context_menu_other"));
        Assert.True(app.Type("analysis_details_value", "99.5"));
        Assert.True(app.Tap("analysis_details_pass"));
        Assert.True(app.Menu("Done"));
        Assert.Contains("1. Purity: Pass 99.5 %", app.Screen);
        Next();
        Assert.True(app.Type("analysis_signature_signers_name", "Al Lab"));
        Assert.True(app.Tap("signature_text"));
        Assert.True(app.Sign("collect_signature_pad"));
        Assert.True(app.Menu("Done"));
        Next();
        Assert.True(app.Tap("home_sync_button"));
        app.Wait();

        var analysis = Assert.Single(server.Api.Received<CreateAnalysisRecord>());
        Assert.Equal(("L1001", "A1", "Al Lab"), (analysis.LotNumber, analysis.AssetTrackNum, analysis.SignersName));
        var analyte = Assert.Single(analysis.RecordAnalytes);
        Assert.Equal((1, true, "99.5", "%"), (analyte.AnalyteTypeId, analyte.Passed, analyte.Value, analyte.UnitOfMeasure));
        Assert.NotEmpty(analysis.SignatureData);
    }
}
