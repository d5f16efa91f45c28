using Android.Content;
using Android.Util;
using Android.Widget;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// A text field with a clear icon at its end; tapping the icon empties the field.
    /// </summary>
    public class ClearableEditText : EditText
    {
        public ClearableEditText(Context context) : base(context)
        {
        }

        public ClearableEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// What a tap on the clear icon does.
        /// </summary>
        public void ClearIconClicked()
        {
            Text = string.Empty;
        }
    }
}
