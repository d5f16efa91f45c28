using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Droid.Infrastructure.InputFilters;

namespace TelviNix.Mobile.UI.Droid.Extensions
{
    public static class ViewExtensions
    {
        /// <summary>
        /// Sets the text and shows the view only when the text has a value.
        /// </summary>
        public static void SetTextAndVisibility(this TextView textView, string text)
        {
            textView.Text = text;
            textView.SetVisibility(text.HasValue());
        }

        public static void SetCursorAtEnd(this EditText editText)
        {
            editText.SetSelection(editText.Text.Length);
        }

        /// <summary>
        /// Lets the field take only digits and one decimal separator, within the precision.
        /// </summary>
        public static void LimitToDecimal(this EditText editText, DecimalPrecision precision)
        {
            editText.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
            editText.SetFilters(new IInputFilter[] { new NumberInputFilter(true, precision) });
        }

        /// <summary>
        /// Gives the field focus, which brings it into view in its scrolling screen.
        /// </summary>
        public static void ScrollToField(this View view)
        {
            view.RequestFocus();
        }

        public static int GetScreenWidth(this Context context)
        {
            return context.Resources.DisplayMetrics.WidthPixels;
        }
    }
}
