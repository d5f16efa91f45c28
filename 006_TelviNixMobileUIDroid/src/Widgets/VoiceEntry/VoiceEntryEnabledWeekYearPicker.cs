/*
 * Lets a week-year picker accept a spoken date. It follows the same steps as the month-year
 * picker: invariant-culture parse, base Validate, conversion with ToWeekYear, the result callback,
 * display text and closing the picker. The validationType argument is ignored.
 */
using System;
using System.Globalization;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;

namespace TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry
{
    public class VoiceEntryEnabledWeekYearPicker : BaseVoiceEntryEnabledDatePicker<WeekYearResult>
    {
        public VoiceEntryEnabledWeekYearPicker(
            TextView dateTextView,
            DateTime minimumDate,
            DateTime maximumDate,
            Action openPickerAction,
            Action closePickerAction,
            Action<WeekYearResult> resultAction) : base(dateTextView, minimumDate, maximumDate, openPickerAction, closePickerAction, resultAction)
        {
        }

        public override VoiceEntrySetValueResult SetValue(string newFieldValue, VoiceEntryFieldValidationTypes validationType)
        {
            // A string that does not parse returns a failure naming the spoken text, and nothing
            // else changes.
            if (!DateTime.TryParse(newFieldValue, CultureInfo.InvariantCulture, out var newValue))
            {
                return VoiceEntrySetValueResult.Failure(LocalizableStrings.VoiceEntryErrorInvalidDateX0.FormatUsing(newFieldValue));
            }

            var validationResult = Validate(newValue);

            // An invalid date returns the validator's own message, and the picker stays open.
            if (!validationResult.IsValid)
            {
                return VoiceEntrySetValueResult.Failure(validationResult.ErrorMessage);
            }

            var weekYear = newValue.ToWeekYear();

            ResultAction?.Invoke(weekYear);

            // The display uses ToDisplayString, where the month-year picker uses
            // ToShortDateString.
            DateTextView.Text = weekYear.ToDisplayString();

            ClosePickerAction?.Invoke();

            return VoiceEntrySetValueResult.Success();
        }
    }
}
