/*
 * Runs a modal that collects a single measurement. It copies the title, label, data rows and
 * context title from the options onto the adapter. A component controller edits the measurement
 * and reports each change to MeasurementEntered, which decides whether Done is enabled. Done
 * returns the component's current measurement through the adapter, and Cancel dismisses without
 * one.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class CollectMeasurementController : BaseModalController<ICollectMeasurementAdapter, CollectMeasurementController>
{
    private readonly CollectMeasurementOptions options;
    private CollectMeasurementComponentController componentController;

    public CollectMeasurementController(ICollectMeasurementAdapter adapter, CollectMeasurementOptions options) : base(adapter)
    {
        this.options = options;
    }

    public static void Create(ICollectMeasurementAdapter adapter, CollectMeasurementOptions options)
    {
        new CollectMeasurementController(adapter, options);
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        componentController = new CollectMeasurementComponentController(Adapter.Measurement, Adapter, options)
        {
            MeasurementChanged = MeasurementEntered
        };

        Adapter.ViewTitle = options.Title;
        Adapter.Label = options.Label;
        Adapter.DataRows = options.Data;
        Adapter.ContextTitle = options.ContextTitle;
        Adapter.Cancel = Cancel;
        Adapter.Done = Done;
        // Done starts disabled, and only MeasurementEntered enables it, either on a change or
        // during a refresh.
        Adapter.EnableDone = false;
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();

        // Runs the same check against the component's current measurement, so the Done state is
        // correct again after a refresh.
        MeasurementEntered(componentController.Measurement); // refresh
    }

    private void MeasurementEntered(Mobile.Models.Measurement measurement)
    {
        var hasSomeMeasurementValueWhenApplicable = measurement?.Value != null;
        // A unit is required only when unit types are configured. For example, value 5 with no
        // unit gives false when UnitOfMeasureTypes has entries and true when it has none. A null
        // measurement fails the value check.
        var hasBothValueAndUnitWhenApplicable = !options.UnitOfMeasureTypes.None() ? measurement?.UnitOfMeasure != null : true;

        Adapter.EnableDone = hasSomeMeasurementValueWhenApplicable && hasBothValueAndUnitWhenApplicable;
    }

    private void Done()
    {
        Adapter.SuccessAndDismiss(componentController.Measurement);
    }

    private void Cancel()
    {
        Adapter.CancelAndDismiss();
    }
}
