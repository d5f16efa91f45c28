using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Base of the date pickers: a dialog with the field's label, the value as text, and OK (and,
    /// when the value may be empty, Clear). OK accepts the text only when it parses and lies within
    /// the allowed range; a scanned value may carry the field's barcode prefix, which is dropped.
    /// </summary>
    public abstract class PickerFragment<T> : AppCompatDialogFragment
        where T : class
    {
        private readonly string label;
        private readonly T initialValue;
        private readonly Action<T> onValueSet;
        private readonly bool allowClear;
        private readonly string barcodePrefix;

        protected PickerFragment(string label, T initialValue, Action<T> onValueSet, DateTime? minDate, DateTime? maxDate, bool allowClear, string barcodePrefix)
        {
            this.label = label;
            this.initialValue = initialValue;
            this.onValueSet = onValueSet;
            this.allowClear = allowClear;
            this.barcodePrefix = barcodePrefix;
            MinimumDate = minDate ?? DateTimeExtensions.DefaultMinimumDate;
            MaximumDate = maxDate ?? DateTimeExtensions.DefaultMaximumDate;
        }

        protected DateTime MinimumDate { get; }

        protected DateTime MaximumDate { get; }

        /// <summary>
        /// The value the text names, or null when it is no value of this picker.
        /// </summary>
        protected abstract T Parse(string text);

        protected abstract string Format(T value);

        protected abstract bool IsInRange(T value);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(Resource.Layout.picker_dialog, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            view.FindViewById<TextView>(Resource.Id.picker_label).Text = label;
            var valueText = view.FindViewById<EditText>(Resource.Id.picker_value);
            valueText.Text = initialValue == null ? null : Format(initialValue);

            var clear = view.FindViewById<Button>(Resource.Id.picker_clear);
            clear.SetVisibility(allowClear);
            clear.Click += (_, _) =>
            {
                onValueSet(null);
                Dismiss();
            };

            view.FindViewById<Button>(Resource.Id.picker_ok).Click += (_, _) =>
            {
                var text = valueText.Text?.Trim() ?? string.Empty;
                if (barcodePrefix.HasValue() && text.StartsWith(barcodePrefix, StringComparison.OrdinalIgnoreCase))
                {
                    text = text.Substring(barcodePrefix.Length);
                }

                var value = Parse(text);
                var error = view.FindViewById<TextView>(Resource.Id.picker_error);
                if (value == null || !IsInRange(value))
                {
                    error.SetTextAndVisibility(Localization.LocalizableStrings.VoiceEntryErrorInvalidDateX0.FormatUsing(text));
                    return;
                }

                onValueSet(value);
                Dismiss();
            };
        }
    }

    /// <summary>
    /// Picks a date, written in the current culture's short date form.
    /// </summary>
    public class DatePickerFragment : PickerFragment<object>
    {
        public DatePickerFragment(string label, DateTime? initialDate, Action<DateTime> onDateSet, DateTime? minDate = null, DateTime? maxDate = null, string barcodePrefix = null)
            : base(label, initialDate, value => onDateSet((DateTime)value), minDate, maxDate, false, barcodePrefix)
        {
        }

        protected override object Parse(string text) => text.ParseAsLocalDateTime();

        protected override string Format(object value) => ((DateTime)value).ToShortDateString();

        protected override bool IsInRange(object value) => (DateTime)value >= MinimumDate.Date && (DateTime)value <= MaximumDate;
    }

    /// <summary>
    /// Picks a month of a year, written as MM-yyyy.
    /// </summary>
    public class MonthYearPickerFragment : PickerFragment<MonthYearResult>
    {
        public MonthYearPickerFragment(string label, MonthYearResult initialValue, Action<MonthYearResult> onValueSet, DateTime? minDate = null, DateTime? maxDate = null, bool allowClear = false, string barcodePrefix = null)
            : base(label, initialValue, onValueSet, minDate, maxDate, allowClear, barcodePrefix)
        {
        }

        protected override MonthYearResult Parse(string text) => text.ParseAsMonthYear();

        protected override string Format(MonthYearResult value) => value.ToString();

        protected override bool IsInRange(MonthYearResult value) => value.IsBetween(MinimumDate.ToMonthYear(), MaximumDate.ToMonthYear());
    }

    /// <summary>
    /// Picks a week of a year, written as ww-yyyy.
    /// </summary>
    public class WeekYearPickerFragment : PickerFragment<WeekYearResult>
    {
        public WeekYearPickerFragment(string label, WeekYearResult initialValue, Action<WeekYearResult> onValueSet, DateTime? minDate = null, DateTime? maxDate = null, bool allowClear = false, string barcodePrefix = null)
            : base(label, initialValue, onValueSet, minDate, maxDate, allowClear, barcodePrefix)
        {
        }

        protected override WeekYearResult Parse(string text) => text.ParseAsWeekYear();

        protected override string Format(WeekYearResult value) => value.ToString();

        protected override bool IsInRange(WeekYearResult value) => value.IsBetween(MinimumDate.ToWeekYear(), MaximumDate.ToWeekYear());
    }
}
