using TelviNix.RestApi.Interface.Common;

namespace TelviNix.Mobile.Models
{
    public static class DynamicFormControlTypeExtensions
    {
        /// <summary>
        /// How the server reads the text of a field of this control: a signature is sent as a
        /// base64 PNG, a check box as a boolean, the date and time controls as a date; everything
        /// else is text.
        /// </summary>
        public static DynamicFormEntryType GetDataType(this DynamicFormControlType controlType) => controlType switch
        {
            DynamicFormControlType.Signature => DynamicFormEntryType.SignatureBase64Png,
            DynamicFormControlType.CheckBox => DynamicFormEntryType.Boolean,
            DynamicFormControlType.DateEntry or DynamicFormControlType.TimeStamp or DynamicFormControlType.DateOnly => DynamicFormEntryType.DateTime,
            _ => DynamicFormEntryType.Text
        };
    }
}
