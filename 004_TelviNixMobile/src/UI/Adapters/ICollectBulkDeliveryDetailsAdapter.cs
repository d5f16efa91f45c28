/*
 * Modal for bulk delivery details: initial and end volume, lot number and an ignored-in-planning
 * flag. The controller can switch the style of volume entry.
 */
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Adapters;

public interface ICollectBulkDeliveryDetailsAdapter : IModalAdapter
{
    ICollectMeasurementComponentAdapter InitialVolume { get; }
    /// <summary>
    /// EndVolume, IgnoredInPlanning and LotNumber are get-and-set, so the controller reads back
    /// what the user entered.
    /// </summary>
    string EndVolume { get; set; }
    bool IgnoredInPlanning { get; set; }
    string LotNumber { get; set; }
    int LotNumberMaxLength { set; }
    string Instructions { set; }
    string WarningMessage { set; }
    Action OnEndVolumeChanged { set; }
    bool ShowVolumeFilled { set; }
    string SwitchVolumeEntryMenuTitle { set; }
    Action SwitchVolumeEntryStyle { set; }
}
