using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;

namespace TelviNix.Mobile.UI.Droid.Extensions
{
    public static class ScannedItemInputExtensions
    {
        /// <summary>
        /// Binds a tag field to an input of scanned items: typed text becomes a manually entered tag,
        /// and a value the controller sets (a scan) is shown.
        /// </summary>
        public static void BindInput(this BaseActivity activity, EditText editText, Input<ScannedItem> input)
        {
            if (editText == null || input == null)
            {
                return;
            }

            var updating = false;
            editText.Text = input.Value.TagValueOrDefault();
            input.SetTextOnView = item => activity.RunOnUiThread(() =>
            {
                updating = true;
                editText.Text = item.TagValueOrDefault();
                updating = false;
            });
            editText.TextChanged += (_, _) =>
            {
                if (!updating)
                {
                    input.AfterValueChanged(ScannedItem.WithTag(editText.Text));
                }
            };
        }
    }
}
