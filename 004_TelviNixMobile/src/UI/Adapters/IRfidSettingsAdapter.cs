/*
 * RFID settings modal with hardware type and paired device rows, a list of scanned tags with a
 * clear callback, and a paired device visibility flag.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IRfidSettingsAdapter : IModalAdapter
{
    string Instructions { set; }
    ISearchableRowComponentAdapter HardwareTypeRow { get; }
    ISearchableRowComponentAdapter PairedDeviceRow { get; }
    List<string> ScannedTags { set; }
    Action OnClearPressed { set; }
    bool PairedDeviceVisible { set; }
}
