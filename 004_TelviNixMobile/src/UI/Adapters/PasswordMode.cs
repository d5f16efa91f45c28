/*
 * Whether password text is hidden or shown.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public enum PasswordMode
    {
        Obscured,
        Visible
    }
}
