using Android.Content;
using Android.Util;
using Android.Widget;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// The text field of a typed key field (the KeyFieldText layout).
    /// </summary>
    public class ClearableEditText : EditText
    {
        public ClearableEditText(Context context) : base(context)
        {
        }

        public ClearableEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
