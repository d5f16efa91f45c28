/*
 * Default keypad modes, the non-date subset of KeypadActions with identical values.
 */
namespace TelviNix.Mobile.Models
{
    public enum KeypadDefaults
    {
        Numeric = 0,
        Alpha = 1,
        ComboOrNumeric = 2,
        ComboOrAlpha = 3
    }
}
