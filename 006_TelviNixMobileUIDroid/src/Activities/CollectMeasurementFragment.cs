using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A dialog that asks for one measurement (a volume, a pressure) with its unit, set up by
    /// CollectMeasurementOptions, with the rows that tell what it is for; Done returns the measurement.
    /// </summary>
    public class CollectMeasurementFragment : BaseDialogFragment, ICollectMeasurementAdapter
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(Resource.Layout.collect_measurement_dialog, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var done = view.FindViewById<Button>(Resource.Id.collect_measurement_done);
            done.Text = LocalizableStrings.Ok;
            done.Click += async (_, _) =>
            {
                Done?.Invoke();
                await DoneAsync.SafeInvokeAsync();
            };
            var cancel = view.FindViewById<Button>(Resource.Id.collect_measurement_cancel);
            cancel.Text = LocalizableStrings.ButtonCancel;
            cancel.Click += async (_, _) =>
            {
                Cancel?.Invoke();
                await CancelAsync.SafeInvokeAsync();
            };
            CollectMeasurementController.Create(this, GetOptions<CollectMeasurementOptions>());
        }

        public string Label
        {
            set => View.FindViewById<TextView>(Resource.Id.collect_measurement_label).SetTextAndVisibility(value);
        }

        public string ContextTitle
        {
            set => View.FindViewById<TextView>(Resource.Id.collect_measurement_context).SetTextAndVisibility(value);
        }

        public ICollectMeasurementComponentAdapter Measurement => View.FindViewById<CollectMeasurementComponent>(Resource.Id.collect_measurement_value);

        public List<(string Label, string Value)> DataRows
        {
            set
            {
                var rows = View.FindViewById<LinearLayout>(Resource.Id.collect_measurement_rows);
                rows.RemoveAllViews();
                foreach (var (label, text) in value ?? new List<(string, string)>())
                {
                    rows.AddView(new TextView(Activity) { Text = $"{label}: {text}" });
                }
            }
        }

        public Action Done { protected get; set; }

        public Func<Task> DoneAsync { protected get; set; }

        public Action Cancel { protected get; set; }

        public Func<Task> CancelAsync { protected get; set; }

        public bool EnableDone
        {
            set => View.FindViewById<Button>(Resource.Id.collect_measurement_done).Enabled = value;
        }

        public string ViewTitle
        {
            set => View.FindViewById<TextView>(Resource.Id.collect_measurement_title).SetTextAndVisibility(value);
        }
    }
}
