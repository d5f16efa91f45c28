/*
 * Pads a view so its content stays clear of the system bars and display cutouts, then returns the
 * insets as consumed so they are not passed on to child views.
 */
using Android.Views;
using AndroidX.Core.Graphics;
using AndroidX.Core.View;
using Insets = AndroidX.Core.Graphics.Insets;

namespace TelviNix.Mobile.UI.Droid.Activities;

internal class WindowInsetsListener : Java.Lang.Object, IOnApplyWindowInsetsListener
{
    public WindowInsetsCompat OnApplyWindowInsets(View v, WindowInsetsCompat insets)
    {
        var statusBarHeight = 0;
        // GetIdentifier returns 0 when the platform has no status_bar_height dimension, so the
        // height stays 0.
        var statusBarHeightResourceId = v.Context.Resources.GetIdentifier("status_bar_height", "dimen", "android");
        if (statusBarHeightResourceId > 0)
        {
            statusBarHeight = v.Context.Resources.GetDimensionPixelSize(statusBarHeightResourceId);
        }

        var safeInsets = insets.GetInsets(WindowInsetsCompat.Type.SystemBars() |
            WindowInsetsCompat.Type.DisplayCutout());

        // Top padding is the larger of the inset and the resource height, e.g. an inset of 0 with
        // a 63 px resource gives 63.
        v.SetPadding(safeInsets.Left, Math.Max(safeInsets.Top, statusBarHeight), safeInsets.Right, safeInsets.Bottom);

        return WindowInsetsCompat.Consumed;
    }
}
