/*
 * Names the drawable an edit text can show: none, clear, or scan.
 */
namespace TelviNix.Mobile.UI.Droid.Widgets
{
    public enum CustomEditTextDrawable
    {
        None,
        Clear,
        Scan
    }
}
