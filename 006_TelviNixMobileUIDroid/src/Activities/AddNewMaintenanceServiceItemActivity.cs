/*
 * Android screen for adding a maintenance service item: it loads its layout, sets when hardware
 * barcode scans are accepted, then passes itself to a controller as the adapter.
 */
using Android.App;
using Android.OS;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    [Activity]
    public class AddNewMaintenanceServiceItemActivity : BaseSecondaryWorkflowActivity, IEditMaintenanceServiceItemAdapter
    {
        /// <summary>
        /// Looked up in the loaded layout on each read, so it resolves only after SetContentView
        /// has run.
        /// </summary>
        public IEditMaintenanceServiceItemComponentAdapter EditMaintenanceServiceItemComponent => FindViewById<EditMaintenanceServiceItemComponent>(Resource.Id.editMaintenanceServiceItemComponent);
        
        protected override void OnCreate(Bundle? bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_add_new_maintenance_service_item);
            AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            // Called last so the layout, and with it the component, already exists when the
            // controller gets this adapter.
            AddNewMaintenanceServiceItemController.Create(this);
        }
    }
}
