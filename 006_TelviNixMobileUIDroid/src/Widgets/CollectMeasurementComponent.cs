using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Infrastructure.InputFilters;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// A measurement field with its unit of measure beside it; tapping the unit lets the user pick
    /// another one.
    /// </summary>
    public class CollectMeasurementComponent : LinearLayout, ICollectMeasurementComponentAdapter
    {
        private readonly BaseActivity activity;
        private Func<Task> unitOfMeasureClicked;
        private DecimalPrecision precision;
        private UnitOfMeasureDataTypes dataType;

        public CollectMeasurementComponent(Context context) : this(context, null)
        {
        }

        public CollectMeasurementComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            activity = context.CastAs<BaseActivity>();
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.collect_measurement_component, this, true);

            FindViewById<TextView>(Resource.Id.measurement_unit).Click += async (_, _) => await unitOfMeasureClicked.SafeInvokeAsync();
        }

        private EditText MeasurementText => FindViewById<EditText>(Resource.Id.measurement_value);

        public Input<string> Measurement
        {
            set => activity.BindInput(MeasurementText, value);
        }

        public Func<Task> UnitOfMeasureClicked
        {
            set => unitOfMeasureClicked = value;
        }

        public bool UnitOfMeasureVisible
        {
            set => FindViewById<TextView>(Resource.Id.measurement_unit).SetVisibility(value);
        }

        public string UnitOfMeasureCode
        {
            set => FindViewById<TextView>(Resource.Id.measurement_unit).Text = value;
        }

        public DecimalPrecision Precision
        {
            set
            {
                precision = value;
                ApplyInputType();
            }
        }

        public UnitOfMeasureDataTypes DataType
        {
            set
            {
                dataType = value;
                ApplyInputType();
            }
        }

        /// <summary>
        /// Decimal measurements take a decimal number within the precision; integer ones whole numbers.
        /// </summary>
        private void ApplyInputType()
        {
            if (dataType == UnitOfMeasureDataTypes.Integer)
            {
                MeasurementText.InputType = InputTypes.ClassNumber;
                MeasurementText.SetFilters(new IInputFilter[] { new NumberInputFilter(false, precision ?? new DecimalPrecision(12, 0)) });
            }
            else if (precision != null)
            {
                MeasurementText.LimitToDecimal(precision);
            }
        }
    }
}
