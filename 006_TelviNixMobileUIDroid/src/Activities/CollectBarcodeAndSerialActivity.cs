using Android.App;
using Android.OS;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The barcode and serial number of the asset a key-field action works on (CollectBarcodeAndSerial).
    /// </summary>
    [Activity]
    public class CollectBarcodeAndSerialActivity : BaseActionActivity, ICollectBarcodeAndSerialAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.collect_barcode_and_serial);
            SetupActionBar(true);
            CollectBarcodeAndSerialController.Create(this);
        }

        private CollectBarcodeAndSerialComponent Component => FindViewById<CollectBarcodeAndSerialComponent>(Resource.Id.collect_barcode_and_serial);

        public ICollectBarcodeAndSerialComponentAdapter CollectBarcodeAndSerialComponent => Component;

        public string WarningMessage
        {
            get => Component.WarningMessage;
            set => Component.WarningMessage = value;
        }
    }

    /// <summary>
    /// The barcode or serial number of an asset keyed in by its key fields
    /// (ManualAssetEntryCollectBarcodeAndSerial, first view of that secondary workflow).
    /// </summary>
    [Activity]
    public class ManualAssetEntryCollectBarcodeAndSerialActivity : BaseSecondaryWorkflowActivity, IManualAssetEntryCollectBarcodeAndSerialAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.collect_barcode_and_serial);
            FindViewById(Resource.Id.bottomActionBar).SetVisibility(false);
            ManualAssetEntryCollectBarcodeAndSerialController.Create(this);
        }

        private CollectBarcodeAndSerialComponent Component => FindViewById<CollectBarcodeAndSerialComponent>(Resource.Id.collect_barcode_and_serial);

        public ICollectBarcodeAndSerialComponentAdapter CollectBarcodeAndSerialComponent => Component;

        public string WarningMessage
        {
            get => Component.WarningMessage;
            set => Component.WarningMessage = value;
        }
    }

    /// <summary>
    /// The barcode and serial number of an asset that is not known yet (SecondaryCollectBarcodeAndSerial, the view of
    /// CollectUnknownAssetInfo).
    /// </summary>
    [Activity]
    public class SecondaryCollectBarcodeAndSerialActivity : BaseSecondaryWorkflowActivity, ISecondaryCollectBarcodeAndSerialAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.collect_barcode_and_serial);
            FindViewById(Resource.Id.bottomActionBar).SetVisibility(false);
            SecondaryCollectBarcodeAndSerialController.Create(this);
        }

        private CollectBarcodeAndSerialComponent Component => FindViewById<CollectBarcodeAndSerialComponent>(Resource.Id.collect_barcode_and_serial);

        public ICollectBarcodeAndSerialComponentAdapter CollectBarcodeAndSerialComponent => Component;

        public string WarningMessage
        {
            get => Component.WarningMessage;
            set => Component.WarningMessage = value;
        }
    }
}
