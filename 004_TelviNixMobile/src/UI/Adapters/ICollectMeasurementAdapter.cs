/*
 * Modal for a single measurement, shown with a label, a context title and extra label-value data
 * rows.
 */
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Adapters;

public interface ICollectMeasurementAdapter : IModalAdapter
{
    string Label { set; }
    string ContextTitle { set; }
    ICollectMeasurementComponentAdapter Measurement { get; }
    List<(string Label, string Value)> DataRows { set; }
}
