/*
 * View for collecting bulk tank information: a customer search, an optional install date and an
 * optional maximum capacity.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ICollectBulkTankInfoAdapter : IActionAdapter
{
    ISearchableRowComponentAdapter CustomerSearch { get; }
    bool ShowMaxCapacity { set; }
    bool ShowInstallDate { set; }
    Input<DateTime?> InstallDate { set; }
    ICollectMeasurementComponentAdapter MaxCapacity { get; }
}
