using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;

namespace TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry
{
    /// <summary>
    /// Voice entry enabled <see cref="EditText"/> field.
    /// </summary>
    public class VoiceEntryEnabledEditText : BaseVoiceEnabledFieldControl, IVoiceEntryEnabledValueControl
    {
        #region Properties/Variables

        private readonly EditText editTextView;

        /// <summary>
        /// Gets a value that indicates if the field has an entry.
        /// </summary>
        public bool IsPopulated => editTextView?.Text?.HasValue() == true;

        #endregion

        /// <summary>
        /// Default constructor for the class.
        /// </summary>
        /// <param name="editTextControl">Native Android view for the control.</param>
        public VoiceEntryEnabledEditText(EditText editTextControl)
            : base(editTextControl)
        {
            editTextView = editTextControl;
        }

        /// <summary>
        /// Sets the value of the control.
        /// </summary>
        /// <param name="fieldValue">Value to set the field to.</param>
        /// <param name="validationType">Type of validation that was performed.</param>
        /// <returns>A <see cref="VoiceEntrySetValueResult"/> that indicates if the control value was able to be set.</returns>
        public VoiceEntrySetValueResult SetValue(string fieldValue, VoiceEntryFieldValidationTypes validationType)
        {
            var originalText = editTextView.Text;
            // Numeric fields join dictated pieces with no separator so spoken digits form one
            // number: "12" then "5" gives "125". Other types insert a space, so "red" then "car"
            // gives "red car".
            var valueSeparator = validationType == VoiceEntryFieldValidationTypes.Integer || validationType == VoiceEntryFieldValidationTypes.Decimal
                ? string.Empty
                : " ";

            // Dictation appends to existing text rather than replacing it. An empty field takes
            // the value as is, with no leading separator.
            var finalValue = originalText.HasValue() ? $"{originalText}{valueSeparator}{fieldValue}" : fieldValue;
            editTextView?.SetText(finalValue, TextView.BufferType.Editable);

            // Always reports success. The value is not checked against the validation type here.
            return VoiceEntrySetValueResult.Success();
        }

        /// <summary>
        /// Clears the value of the control.
        /// </summary>
        public override void ClearValue()
        {
            editTextView?.SetText(string.Empty, TextView.BufferType.Editable);
        }
    }
}
