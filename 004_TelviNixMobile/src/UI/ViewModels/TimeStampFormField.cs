/*
 * A date-time form field whose value is kept as a culture-invariant string and exposed both as a
 * DateTime and as display text.
 */
using System;
using System.Globalization;
using TelviNix.Mobile.DynamicForms;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.ViewModels
{
    public class TimeStampFormField : DateEntryFormField
    {
        public TimeStampFormField(FormField model, string value, bool hasBeenSet, Action<DynamicFormField> updatedAction, Action triggerValidationAction)
            : base(model, value, hasBeenSet, updatedAction, triggerValidationAction)
        {
        }

        public DateTime? Value
        {
            get => FieldValue.ParseAsInvariantDateTime();
            // Written with the invariant culture so the stored text does not depend on the device
            // locale; null clears the field.
            set => FieldValue = value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : null;
        }

        public string ValueFormatted => FormatValue(FieldValue);

        /// <summary>
        /// Returns null when the text does not parse, otherwise the time in year-month-day 24-hour
        /// form.
        /// </summary>
        public static string FormatValue(string value)
        {
            var dt = value.ParseAsInvariantDateTime();
            if (!dt.HasValue)
            {
                return null;
            }
            return dt.Value.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
