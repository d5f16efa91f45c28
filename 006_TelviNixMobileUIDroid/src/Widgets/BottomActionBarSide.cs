/*
 * Names the two sides of a bottom action bar: left and right.
 */
namespace TelviNix.Mobile.UI.Droid.Widgets
{
    public enum BottomActionBarSide
    {
        Left,
        Right
    }
}
