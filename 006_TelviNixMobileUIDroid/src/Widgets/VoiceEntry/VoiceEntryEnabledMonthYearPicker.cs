/*
 * Lets a month-year picker accept a spoken date. SetValue parses the text with the invariant
 * culture and checks it with the base class Validate. It then reduces the date to a month-year
 * value, passes that to the result callback, shows it in the text view and closes the picker. The
 * validationType argument is not used.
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
    public class VoiceEntryEnabledMonthYearPicker : BaseVoiceEntryEnabledDatePicker<MonthYearResult>
    {
        public VoiceEntryEnabledMonthYearPicker(
            TextView dateTextView,
            DateTime minimumDate, 
            DateTime maximumDate, 
            Action openPickerAction, 
            Action closePickerAction,
            Action<MonthYearResult> resultAction) : base(dateTextView, minimumDate, maximumDate, openPickerAction, closePickerAction, resultAction)
        {
        }

        public override VoiceEntrySetValueResult SetValue(string newFieldValue, VoiceEntryFieldValidationTypes validationType)
        {
            // Parsing is culture-independent, so the same spoken text gives the same date on any
            // device locale. Text such as "hello" fails here, and its wording appears in the
            // error.
            if (!DateTime.TryParse(newFieldValue, CultureInfo.InvariantCulture, out var newValue))
            {
                return VoiceEntrySetValueResult.Failure(LocalizableStrings.VoiceEntryErrorInvalidDateX0.FormatUsing(newFieldValue));
            }

            var validationResult = Validate(newValue);

            if (!validationResult.IsValid)
            {
                return VoiceEntrySetValueResult.Failure(validationResult.ErrorMessage);
            }

            var monthYear = newValue.ToMonthYear();

            // The callback gets the value before the text view is updated and before the picker
            // closes.
            ResultAction?.Invoke(monthYear);

            DateTextView.Text = monthYear.ToShortDateString();

            ClosePickerAction?.Invoke();

            // Success is returned only after every side effect has run.
            return VoiceEntrySetValueResult.Success();
        }
    }
}
