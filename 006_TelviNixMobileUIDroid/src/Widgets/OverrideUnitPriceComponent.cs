using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// A line's unit price changed by the driver: the amount with its currency (tapped to choose
    /// another), and the note of the original price.
    /// </summary>
    public class OverrideUnitPriceComponent : LinearLayout, IOverrideUnitPriceComponentAdapter, ICollectMonetaryAmountComponentAdapter
    {
        private readonly BaseActivity activity;
        private Func<Task> currencyClicked;

        public OverrideUnitPriceComponent(Context context) : this(context, null)
        {
        }

        public OverrideUnitPriceComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            activity = context.CastAs<BaseActivity>();
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.override_unit_price_component, this, true);
            FindViewById<Button>(Resource.Id.unit_price_currency).Click += async (_, _) => await currencyClicked.SafeInvokeAsync();
        }

        public ICollectMonetaryAmountComponentAdapter AmountComponent => this;

        public string OriginalUnitPriceNote
        {
            set => FindViewById<TextView>(Resource.Id.unit_price_note).SetTextAndVisibility(value);
        }

        public Input<string> Value
        {
            set => activity.BindInput(FindViewById<EditText>(Resource.Id.unit_price_value), value);
        }

        public Func<Task> CurrencyClicked
        {
            set => currencyClicked = value;
        }

        public string CurrencyFormatted
        {
            set => FindViewById<Button>(Resource.Id.unit_price_currency).Text = value;
        }

        public bool IsCurrencyReadOnly
        {
            set => FindViewById(Resource.Id.unit_price_currency).Enabled = !value;
        }

        public string Placeholder
        {
            set => FindViewById<EditText>(Resource.Id.unit_price_value).Hint = value;
        }
    }
}
