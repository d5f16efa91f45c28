/*
 * Modal for collecting final pressure and fill temperature readings for a product code and its
 * capacity.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ICollectFinalProductCodeReadingsAdapter : IModalAdapter
{
    ICollectMeasurementComponentAdapter FinalPressure { get; }
    ICollectMeasurementComponentAdapter FillTemperature { get; }
    string ProductCode { set; }
    string Capacity { set; }
}
