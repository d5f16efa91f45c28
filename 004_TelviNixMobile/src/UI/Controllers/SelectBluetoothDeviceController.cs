/*
 * Modal picker for a Bluetooth device. A searchable list built from the given search options feeds
 * ItemSelected, which keeps the chosen device, and Done stays enabled only while a device is
 * chosen. Done dismisses with the device as the result; Cancel dismisses without one.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Devices;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectBluetoothDeviceController : BaseModalController<Adapters.ISelectBluetoothDeviceAdapter, SelectBluetoothDeviceController>
    {
        private readonly Options.SearchOptions options;
        private SearchableListComponentController searchableListComponent;
        private BluetoothDeviceInfo selectedBluetoothDevice;
        public SelectBluetoothDeviceController(Adapters.ISelectBluetoothDeviceAdapter adapter, Options.SearchOptions options) : base(adapter)
        {
            this.options = options;
        }
        public static void Create(IAdapter adapter, Options.SearchOptions options)
        {
            // Builds the controller by reflection and does not return it. The adapter's runtime
            // type must fit ISelectBluetoothDeviceAdapter, or Activator finds no matching
            // constructor and throws.
            Activator.CreateInstance(typeof(SelectBluetoothDeviceController), adapter, options);
        }
        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = Enums.BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();

            Adapter.Done = Save;
            Adapter.Cancel = Cancel;

            searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, options);
            await searchableListComponent.Initialize(ItemSelected);
            Validate();
        }

        private void Save()
        {

            Adapter.SuccessAndDismiss(selectedBluetoothDevice);
        }

        private void Cancel()
        {
            Adapter.CancelAndDismiss();
        }
        private void ItemSelected(SearchItem item)
        {
            // A null item or null raw object leaves the selection null, which disables Done.
            selectedBluetoothDevice = item?.RawObject?.CastAs<BluetoothDeviceInfo>();
            Validate();
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            await searchableListComponent.HardwareScanReceived(value, tagType);
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();

            // Recomputes the Done state from the kept selection after each refresh.
            Validate();
        }
        
        private void Validate()
        {
            Adapter.EnableDone = selectedBluetoothDevice != null;
        }
    }
}
