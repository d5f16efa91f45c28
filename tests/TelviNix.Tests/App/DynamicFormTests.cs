using Android.App;
using Android.Views;
using Android.Widget;
using SQLite;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.DynamicForms;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;
using TelviNix.Mobile.UI.ViewModels;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.App;

/// <summary>
/// The fields of an action's dynamic form as the renderers put them on the screen.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class DynamicFormTests
{
    private readonly AndroidApp app;

    public DynamicFormTests(AndroidApp app)
    {
        this.app = app;
    }

    /// <summary>
    /// A decimal field of a unit type offers the unit picker only when the device uses units of
    /// measure and the type has units; a field without a unit gets the type's default one, a field's
    /// own unit stays.
    /// </summary>
    [Theory]
    [InlineData(true, 2, null, "kg")]
    [InlineData(true, 2, "lb", "lb")]
    [InlineData(true, 9, null, null)]
    [InlineData(false, 2, null, null)]
    public void DecimalFieldsOfferTheUnitsOfTheirType(bool unitsOfMeasure, int typeId, string unit, string shown)
    {
        InstalledDatabases.Install(app.DocumentsDirectory, new DeviceConfig { EnableUnitsOfMeasure = unitsOfMeasure });
        using (var reference = new SQLiteConnection(Path.Combine(app.DocumentsDirectory, "reference.sqlite")))
        {
            reference.InsertOrReplace(new UnitOfMeasureTable { Id = 1, Code = "kg", TypeId = 2, IsDefault = true });
            reference.InsertOrReplace(new UnitOfMeasureTable { Id = 2, Code = "lb", TypeId = 2 });
        }

        app.Restart();
        app.StartLauncher();
        var field = new DecimalFormField(
            new FormField { Id = 1, ConfigurationJson = $$"""{"FieldLabel":"Weight","UnitOfMeasureTypeId":{{typeId}}}""" },
            "1.5", unit == null ? null : new UnitOfMeasure { Id = 2, Code = unit, TypeId = 2 }, true, null, null);
        LinearLayout form = null;

        app.Run(() =>
        {
            var screen = (BaseActivity)ActivityThread.CurrentActivity;
            form = new LinearLayout(screen);
            new DynamicFormRendererFactory().GetRendererFor(field).Render(field, new RenderParameters(
                screen, form, new Dictionary<View, Action<string>>(), false, new Dictionary<string, LabelValueControlPair>(), null));
        });

        var picker = form.FindViewById<TextView>(Resource.Id.not_uom_entry);
        Assert.Equal(shown, picker.Visibility == ViewStates.Visible ? picker.Text : null);
        Assert.Equal(shown, field.UnitOfMeasure?.Code);
    }
}
