/*
 * Modal for configuring a label printer: choose a device, print a test job, and optionally switch
 * to a simulated printer.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IConfigureLabelPrinterAdapter : IModalAdapter
{
    Func<Task> PrintTestJob { set; }
    bool CanPrint { set; }
    bool ShowSimulateLabelPrinter { set; }
    bool SimulateLabelPrinter { set; }
    Action<bool> SimulateLabelPrinterChanged { set; }
    IChooseDeviceComponentAdapter ChoosePrinterComponent { get; }
}
