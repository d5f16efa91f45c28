using TelviNix.Mobile;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Job: a generic action with a record correlation id first and a dynamic form after its assets (the seed's Pressure
/// Test: the maintenance group, then the pressure check form) runs from the home screen through the real screens;
/// the form takes no value that it does not allow, and the server keeps the record with the maintenance group and
/// the form's value.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class DynamicFormTests(AndroidApp app) : IDisposable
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
    public void AFormsValueAndTheRecordCorrelationReachTheServerWithTheRecord()
    {
        app.SignIn(server);
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.PreferredScanMethod = "hardware";
        preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.ZebraDataWedge;

        Assert.True(app.TapAction("Pressure Test"));
        Assert.True(app.Type("searchable_list_search", "PO4711"));
        app.Wait();
        Next();
        Assert.True(app.Scan("A1"));
        Next();
        Assert.True(app.Type("text_box_value", "high"));
        Next();
        Assert.Contains("[dynamic_form_warning] " + LocalizableStrings.DynamicFieldInvalidMessage.FormatUsing("Pressure (bar)"), app.Screen);
        Assert.True(app.Type("text_box_value", "200"));
        Next();
        Assert.True(app.Tap("home_sync_button"));
        app.Wait();

        var record = Assert.Single(server.Api.Received<CreateRecordSync>());
        Assert.Equal((1, "PO4711"), (Assert.Single(record.RecordCorrelations).CorrelationTypeId, record.RecordCorrelations[0].CorrelationId));
        Assert.Equal("200", Assert.Single(record.DynamicFormEntries, e => e.FieldTId == 7101).Value.Text);
        Assert.Equal("A1", Assert.Single(record.Assets.Tagged).Tag.Value);
    }
}
