/*
 * Comparison a form field applies: any value, less than, or greater than.
 */
namespace TelviNix.Mobile.Enums;

public enum FormFieldComparisonType
{
    Any,
    LessThan,
    GreaterThan
}
