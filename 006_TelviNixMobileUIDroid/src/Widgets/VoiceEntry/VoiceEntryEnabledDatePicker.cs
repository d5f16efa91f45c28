using Android.App;
using Android.Widget;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;
using System.Globalization;

namespace TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry;

/// <summary>
/// Handles the setting of a field's value from Voice Entry along with the other aspects of list item control
/// </summary>
public class VoiceEntryEnabledDatePicker
	: BaseVoiceEntryEnabledDatePicker<DateTime>, IVoiceEntryEnabledValueControl
{
	/// <summary>
	/// Constructor doing a bit extra setup as a VoiceEntry management control
	/// </summary>
	/// <param name="dateTextView"></param>
	/// <param name="minimumDate"></param>
	/// <param name="maximumDate"></param>
	/// <param name="openPickerAction"></param>
	/// <param name="closePickerAction"></param>
	/// <param name="resultAction"></param>
	public VoiceEntryEnabledDatePicker(
		TextView dateTextView,
		DateTime minimumDate,
		DateTime maximumDate,
		Action openPickerAction,
		Action closePickerAction,
		Action<DateTime> resultAction)
		: base(dateTextView, minimumDate, maximumDate, openPickerAction, closePickerAction, resultAction){}

	public override VoiceEntrySetValueResult SetValue(string newFieldValue, VoiceEntryFieldValidationTypes validationType)
	{
		// Invariant culture makes the parse independent of the device locale, so spoken text is
		// read the same on every phone.
		var parseSuccess = DateTime.TryParse(newFieldValue, CultureInfo.InvariantCulture, out var newDate);
		if (!parseSuccess){
			// The unparsed text is put into the error message so the user hears what was misheard.
			return VoiceEntrySetValueResult.Failure(LocalizableStrings.VoiceEntryErrorInvalidDateX0.FormatUsing(newFieldValue));
		}

		//always validate our min/max range
		var validationResult = Validate(newDate);

		//use our error message if applicable
		if (!validationResult.IsValid){
			// The range validator's own message is passed on, and nothing is reported, shown or
			// closed on failure.
			return VoiceEntrySetValueResult.Failure(validationResult.ErrorMessage);
		}

		// The result is reported before the text is shown, and only dates that passed both parsing
		// and range checks get here.
		ResultAction?.Invoke(newDate);

		// Display uses the current culture, unlike the invariant parse above.
		DateTextView.Text = newDate.ToShortDateStringZero(CultureInfo.CurrentCulture);

		//close our picker now that the value is set
		ClosePickerAction?.Invoke();

		// The picker is closed before success is returned, so the field is settled when the caller
		// moves on.
		return VoiceEntrySetValueResult.Success();
	}
}
