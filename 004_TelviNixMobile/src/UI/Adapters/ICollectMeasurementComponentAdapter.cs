/*
 * Component for entering one measurement value with an optional unit-of-measure selector.
 * Precision and data type are set by the controller.
 */
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Constants;

namespace TelviNix.Mobile.UI.Adapters;

public interface ICollectMeasurementComponentAdapter
{
    Input<string> Measurement { set; }
    Func<Task> UnitOfMeasureClicked { set; }
    bool UnitOfMeasureVisible { set; }
    string UnitOfMeasureCode { set; }
    /// <summary>
    /// Precision and DataType are set together with the value so that the view can constrain what
    /// is entered.
    /// </summary>
    DecimalPrecision Precision { set; }
    UnitOfMeasureDataTypes DataType { set; }
}
