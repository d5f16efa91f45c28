using Android.Views;

// In the app's root namespace, so that every screen and renderer of the app reaches it without a using.
namespace TelviNix.Mobile.UI.Droid
{
    public static class ViewVisibilityExtensions
    {
        /// <summary>
        /// Shows the view, or hides it; a hidden view takes no space unless keepSpace is set.
        /// </summary>
        public static void SetVisibility(this View view, bool visible, bool keepSpace = false)
        {
            view.Visibility = visible ? ViewStates.Visible : keepSpace ? ViewStates.Invisible : ViewStates.Gone;
        }
    }
}
