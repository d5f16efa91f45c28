/*
 * Modal for collecting a lot number, either typed or scanned, with a warning message.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ICollectLotNumberAdapter : IModalAdapter
{
    Input<ScannedItem> LotNumber { set; }
    Func<Task> ScanLotNumber { set; }
    string WarningMessage { set; }
}
