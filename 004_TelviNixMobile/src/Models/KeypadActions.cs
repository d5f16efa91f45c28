/*
 * Keypad modes; the first four match KeypadDefaults by name and value, and the date pads start at
 * 101.
 */
namespace TelviNix.Mobile.Models
{
    public enum KeypadActions
    {
        Numeric = 0,
        Alpha = 1,
        ComboOrNumeric = 2,
        ComboOrAlpha = 3,
        Datepad = 101,
        DatepadMonthYear = 102,
        DatepadWeekYear = 103
    }
}
