using Android.App;
using Android.OS;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Picks one of the Bluetooth printers found in range (SelectPrinter).
    /// </summary>
    [Activity]
    public class SelectBluetoothDeviceActivity : BaseModalActivity, ISelectBluetoothDeviceAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.search_modal);
            SelectBluetoothDeviceController.Create(this, GetOptions<SearchOptions>());
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.search_modal_search);
    }
}
