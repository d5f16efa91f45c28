using Android.Widget;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;

namespace TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry;

/// <summary>
/// Handles the setting of a field's value from Voice Entry along with the other aspects of list item control
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class BaseVoiceEntryEnabledDatePicker<T>
	: BaseVoiceEnabledFieldControl, IVoiceEntryEnabledValueControl
{
	//always a TextView - used for showing content and to check if the control is populated

	/// <summary>
	/// TextView containing our Date content
	/// </summary>
	protected TextView DateTextView;

	/// <summary>
	/// Used to validate our minimum date when that applies
	/// </summary>
	protected DateTime MinimumDate;

	/// <summary>
	/// Used to validate our maximum date when that applies
	/// </summary>
	protected DateTime MaximumDate;

	/// <summary>
	/// Copy of the action that gets invoked when the control's result value needs to be updated upon Voice Entry
	/// </summary>
	protected Action<T> ResultAction;

	/// <summary>
	/// Copy of the action that gets invoked when the control's picker needs to be opened upon Voice Entry
	/// </summary>
	protected Action OpenPickerAction;

	/// <summary>
	/// Copy of the action that gets invoked when the control's picker needs to be closed after Voice Entry
	/// </summary>
	protected Action ClosePickerAction;

	/// <summary>
	/// Must be implemented per control
	/// </summary>
	/// <param name="newFieldValue"></param>
	/// <param name="validationType"></param>
	/// <returns></returns>
	public abstract VoiceEntrySetValueResult SetValue(
		string newFieldValue,
		VoiceEntryFieldValidationTypes validationType);

	/// <summary>
	/// Constructor doing a bit extra setup as a VoiceEntry management control
	/// </summary>
	/// <param name="dateTextView"></param>
	/// <param name="minimumDate"></param>
	/// <param name="maximumDate"></param>
	/// <param name="openPickerAction"></param>
	/// <param name="closePickerAction"></param>
	/// <param name="resultAction"></param>
	public BaseVoiceEntryEnabledDatePicker(
		TextView dateTextView,
		DateTime minimumDate,
		DateTime maximumDate,
		Action openPickerAction,
		Action closePickerAction,
		Action<T> resultAction)
		: base(dateTextView)
	{
		// The base receives the same TextView, and this field keeps it for display and for
		// IsPopulated, which reports false when the view or its text is null.
		DateTextView = dateTextView;
		MinimumDate = minimumDate;
		MaximumDate = maximumDate;
		OpenPickerAction = openPickerAction;
		ClosePickerAction = closePickerAction;
		ResultAction = resultAction;
	}

	/// <summary>
	/// Called when the control becomes active for Voice Entry
	/// </summary>
	public override void ActivateForVoiceEntry()
	{
		// The base activation runs before the picker opens, so the picker only appears once the
		// field is the active voice entry target.
		base.ActivateForVoiceEntry();

		//open our picker when the field is focused
		OpenPickerAction?.Invoke();
	}

	/// <summary>
	/// Called when the control is no longer the active input for Voice Entry
	/// </summary>
	public override void DeactivateFromVoiceEntry()
	{
		// Base deactivation runs first, then the picker is closed; a null close action leaves the
		// picker untouched.
		base.DeactivateFromVoiceEntry();

		ClosePickerAction?.Invoke();
	}

	/// <summary>
	/// Validates a date
	/// </summary>
	/// <param name="inputDate"></param>
	public ValidationResult Validate(DateTime inputDate)
	{
		// A new validator is built on every call, so any change to MinimumDate or MaximumDate
		// applies to the next validation.
		var validator = new DateRangeValidator(MinimumDate, MaximumDate, false);
		return validator.Validate(inputDate);
	}

	/// <summary>
	/// True if the value of the date TextView contains something
	/// </summary>
	public bool IsPopulated => DateTextView?.Text?.HasValue() ?? false;
}
