/*
 * Two-value enum where Ship is the default zero value and Return is the other.
 */
namespace TelviNix.Mobile.Enums
{
    public enum Color
    {
        Ship,
        Return
    }
}
