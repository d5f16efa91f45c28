/*
 * Kinds of control a dynamic form field can render as, each with an explicit value.
 */
namespace TelviNix.Mobile.Models
{
    public enum DynamicFormControlType
    {
        TextBox = 0,
        DropDown = 1,
        CheckBox = 2,
        RadioButton = 3,
        Signature = 4,
        PageCopy = 5,
        TimeStamp = 6,
        DateEntry = 7,
        RecordNote = 8,
        /// <summary>
        /// Value 9 is unassigned; Decimal jumps to 10.
        /// </summary>
        Decimal = 10,
        CalculatedField = 11,
        DateOnly = 12,
        ReadOnlyCustomAssetProperty = 13,
        ReadOnlyCustomInfoProperty = 14
    }
}
