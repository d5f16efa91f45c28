using Android.App;
using Android.OS;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The barcode and serial number of an asset added from within another action, with the order item's owner
    /// flag where the order asks for it (SecondaryAddNewCollectBarcodeAndSerial, last view of SecondaryAddNew).
    /// </summary>
    [Activity]
    public class SecondaryAddNewCollectBarcodeAndSerialActivity : BaseSecondaryWorkflowActivity, ISecondaryAddNewCollectBarcodeAndSerialAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.secondary_add_new_collect_barcode_and_serial);
            _ = new SecondaryAddNewCollectBarcodeAndSerialController(this);
        }

        private CollectBarcodeAndSerialComponent Component => FindViewById<CollectBarcodeAndSerialComponent>(Resource.Id.collect_barcode_and_serial);

        public Input<ScannedItem> Tag { set => Component.TagInput = value; }

        public string TagPlaceholder { set => Component.TagPlaceholder = value; }

        public Func<Task> ScanTag { set => Component.ScanTag = value; }

        public Input<string> SerialNumber { set => Component.SerialNumberInput = value; }

        public Func<Task> ScanSerialNumber { set => Component.ScanSerialNumber = value; }

        public bool ShowSerialNumberRequiredIndicator { set => Component.ShowSerialNumberRequiredIndicator = value; }

        public bool ShowOrderItemOwnerFlag { set => FindViewById(Resource.Id.secondary_add_new_owner_flag).SetVisibility(value); }

        public ISearchableRowComponentAdapter OwnerFlagRow => FindViewById<SearchableRowComponent>(Resource.Id.secondary_add_new_owner_flag);

        public EnterAssetsInputs FocusedInput
        {
            get => Component.FocusedInput;
            set => Component.FocusedInput = value;
        }

        public string WarningMessage { set => Component.WarningMessage = value; }
    }
}
