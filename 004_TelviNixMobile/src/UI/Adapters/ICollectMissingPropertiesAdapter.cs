/*
 * Secondary-workflow view that collects any missing asset properties: an optional serial number
 * plus a dynamic form.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ICollectMissingPropertiesAdapter : ISecondaryWorkflowAdapter, ISimulatedScanHandler
{
    bool CollectSerialNumber { set; }
    Input<string> SerialNumber { set; }
    Func<Task> ScanSerialNumber { set; }
    IDynamicFormComponentAdapter DynamicFormComponent { get; }
}
