/*
 * Bluetooth device picker modal built on a searchable list component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectBluetoothDeviceAdapter : IModalAdapter
{
    ISearchableListComponentAdapter SearchableListComponent { get; }
}
