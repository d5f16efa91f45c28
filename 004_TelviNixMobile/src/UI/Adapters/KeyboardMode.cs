/*
 * Keyboard layouts an input can request: letters or digits.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public enum KeyboardMode
    {
        Alpha,
        Numeric
    }
}
