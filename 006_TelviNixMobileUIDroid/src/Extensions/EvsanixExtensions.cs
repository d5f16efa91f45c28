/*
 * Runs an action on the UI thread of the BaseActivity hosting a barcode picker. It does nothing if
 * the picker is null or its context is not a BaseActivity.
 */
using System;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.Droid.Extensions
{
    public static class EvsanixExtensions
    {
        public static void RunOnUiThread(this EvsanixBarcodePicker.Android.BarcodePicker picker, Action action)
        {
            if (picker != null && picker.Context.CastAs<Activities.BaseActivity>() is Activities.BaseActivity activity)
            {
                activity.RunOnUiThread(action);
            }
        }
    }
}
