using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A dialog over the scanned assets that asks for an asset's lot number, typed or scanned; Done
    /// returns it.
    /// </summary>
    public class CollectLotNumberFragment : BaseDialogFragment, ICollectLotNumberAdapter
    {
        private Func<Task> scanLotNumber;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(Resource.Layout.collect_lot_number_dialog, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var scan = view.FindViewById<Button>(Resource.Id.collect_lot_number_scan);
            scan.Text = LocalizableStrings.LabelScan;
            scan.Click += async (_, _) => await scanLotNumber.SafeInvokeAsync();
            var done = view.FindViewById<Button>(Resource.Id.collect_lot_number_done);
            done.Text = LocalizableStrings.Ok;
            done.Click += (_, _) => Done?.Invoke();
            var cancel = view.FindViewById<Button>(Resource.Id.collect_lot_number_cancel);
            cancel.Text = LocalizableStrings.ButtonCancel;
            cancel.Click += (_, _) => Cancel?.Invoke();
            CollectLotNumberController.Create(this);
        }

        public Input<ScannedItem> LotNumber
        {
            set => Parent.BindInput(View.FindViewById<EditText>(Resource.Id.collect_lot_number_value), value);
        }

        public Func<Task> ScanLotNumber
        {
            set => scanLotNumber = value;
        }

        public string WarningMessage
        {
            set => View.FindViewById<TextView>(Resource.Id.collect_lot_number_warning).SetTextAndVisibility(value);
        }

        public Action Done { protected get; set; }

        public Func<Task> DoneAsync { protected get; set; }

        public Action Cancel { protected get; set; }

        public Func<Task> CancelAsync { protected get; set; }

        public bool EnableDone
        {
            set => View.FindViewById<Button>(Resource.Id.collect_lot_number_done).Enabled = value;
        }

        public string ViewTitle
        {
            set => View.FindViewById<TextView>(Resource.Id.collect_lot_number_title).SetTextAndVisibility(value);
        }
    }
}
