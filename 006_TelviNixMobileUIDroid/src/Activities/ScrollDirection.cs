/*
 * Names a scroll direction: decreasing, increasing, or none.
 */
namespace TelviNix.Mobile.UI.Droid.Activities
{
    public enum ScrollDirection
    {
        Decreasing,
        Increasing,
        None
    }
}
