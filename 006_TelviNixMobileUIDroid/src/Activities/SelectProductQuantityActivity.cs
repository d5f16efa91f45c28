using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The quantity of a product entered (shipped, and returned where the entry takes returns), or its removal.
    /// </summary>
    [Activity]
    public class SelectProductQuantityActivity : BaseSecondaryWorkflowActivity, ISelectProductQuantityAdapter
    {
        private Func<Task> removeProduct;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_product_quantity);
            FindViewById<Button>(Resource.Id.product_quantity_remove).Text = LocalizableStrings.Remove;
            FindViewById<Button>(Resource.Id.product_quantity_remove).Click += async (_, _) => await (removeProduct?.Invoke() ?? Task.CompletedTask);
            PrimaryQuantity = new QuantityRow(this, FindViewById(Resource.Id.product_quantity_primary));
            SecondaryQuantity = new QuantityRow(this, FindViewById(Resource.Id.product_quantity_secondary));
            SelectProductQuantityController.Create(this);
        }

        public bool ShowSecondary { set => FindViewById(Resource.Id.product_quantity_secondary).SetVisibility(value); }

        public string ProductName { set => FindViewById<TextView>(Resource.Id.product_quantity_name).SetTextAndVisibility(value); }

        public string ProductDescription { set => FindViewById<TextView>(Resource.Id.product_quantity_description).SetTextAndVisibility(value); }

        public string WarningMessage { set => FindViewById<TextView>(Resource.Id.product_quantity_warning).SetTextAndVisibility(value); }

        public bool ShowRemoveProduct { set => FindViewById(Resource.Id.product_quantity_remove).SetVisibility(value); }

        public Func<Task> RemoveProduct { set => removeProduct = value; }

        public IQuantityComponentAdapter PrimaryQuantity { get; private set; }

        public IQuantityComponentAdapter SecondaryQuantity { get; private set; }

        /// <summary>
        /// A quantity row (layout quantity_row): its label, the - and + buttons and the typed quantity.
        /// </summary>
        private sealed class QuantityRow : IQuantityComponentAdapter
        {
            private readonly BaseActivity activity;
            private readonly View row;
            private Action increment;
            private Action decrement;

            public QuantityRow(BaseActivity activity, View row)
            {
                (this.activity, this.row) = (activity, row);
                row.FindViewById<Button>(Resource.Id.quantity_decrement).Click += (_, _) => decrement?.Invoke();
                row.FindViewById<Button>(Resource.Id.quantity_increment).Click += (_, _) => increment?.Invoke();
            }

            public string Label { set => row.FindViewById<TextView>(Resource.Id.quantity_label).SetTextAndVisibility(value); }

            public string Suffix { set => row.FindViewById<TextView>(Resource.Id.quantity_suffix).SetTextAndVisibility(value); }

            public Input<string> Quantity { set => activity.BindInput(row.FindViewById<EditText>(Resource.Id.quantity_value), value); }

            public Action Increment { set => increment = value; }

            public Action Decrement { set => decrement = value; }

            public int MaxLength { set { } }
        }
    }
}
