// Stand-in for AndroidX.DrawerLayout: a screen's content with a drawer panel beside it. The host draws
// no drawer, so its panel is shown with the content and the user reaches its views and menu at once.
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.DrawerLayout.Widget
{
    public partial class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context)
            : base(context)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        /// <summary>
        /// Slides the drawers closed; the host shows none apart.
        /// </summary>
        public void CloseDrawers()
        {
        }
    }
}
