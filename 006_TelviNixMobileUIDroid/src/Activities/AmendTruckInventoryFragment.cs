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
    /// A dialog over the truck load details that changes the quantity of one product on the truck
    /// (the - and + buttons step it, or it is typed), with the reason for the change.
    /// </summary>
    public class AmendTruckInventoryFragment : BaseDialogFragment, IAmendTruckInventoryAdapter
    {
        private TruckLoadAmendLineItem item;
        private Func<decimal, TruckLoadAmendLineItem, decimal> quantityChanged;
        private Func<decimal, TruckLoadAmendLineItem, decimal> setQuantity;
        private bool showingQuantity;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(Resource.Layout.amend_truck_inventory_dialog, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            item = GetData<TruckLoadAmendLineItem>();
            var quantity = view.FindViewById<EditText>(Resource.Id.amend_quantity);
            ShowQuantity(item?.QuantityOnTruck ?? 0);
            quantity.TextChanged += (_, _) =>
            {
                if (!showingQuantity && decimal.TryParse(quantity.Text, out var typed))
                {
                    setQuantity?.Invoke(typed, item);
                }
            };
            view.FindViewById<Button>(Resource.Id.amend_decrement).Click += (_, _) => Step(-1);
            view.FindViewById<Button>(Resource.Id.amend_increment).Click += (_, _) => Step(1);
            view.FindViewById<EditText>(Resource.Id.amend_reason).Hint = LocalizableStrings.Reason;
            view.FindViewById<Button>(Resource.Id.amend_done).Click += (_, _) => Done?.Invoke();
            view.FindViewById<Button>(Resource.Id.amend_cancel).Click += (_, _) => CancelAndDismiss();
            AmendTruckInventoryController.Create(this, item);
        }

        private void Step(decimal delta)
        {
            if (quantityChanged != null)
            {
                ShowQuantity(quantityChanged(delta, item));
            }
        }

        private void ShowQuantity(decimal quantity)
        {
            showingQuantity = true;
            View.FindViewById<EditText>(Resource.Id.amend_quantity).Text = quantity.ToString("0.####");
            showingQuantity = false;
        }

        public Input<string> AmendReason { set => Parent.BindInput(View.FindViewById<EditText>(Resource.Id.amend_reason), value); }

        public Func<decimal, TruckLoadAmendLineItem, decimal> QuantityChanged { set => quantityChanged = value; }

        public Func<decimal, TruckLoadAmendLineItem, decimal> SetQuantity { set => setQuantity = value; }

        public string WarningMessage { set => View.FindViewById<TextView>(Resource.Id.amend_warning).SetTextAndVisibility(value); }

        public bool AmendReasonRequired
        {
            set => View.FindViewById<EditText>(Resource.Id.amend_reason).Hint = value ? LocalizableStrings.Reason + " *" : LocalizableStrings.Reason;
        }

        public string ViewTitle { set => View.FindViewById<TextView>(Resource.Id.amend_title).SetTextAndVisibility(value); }

        public bool EnableDone { set => View.FindViewById<Button>(Resource.Id.amend_done).Enabled = value; }

        public Action Done { protected get; set; }

        public Func<Task> DoneAsync { protected get; set; }

        public Action Cancel { protected get; set; }

        public Func<Task> CancelAsync { protected get; set; }
    }
}
