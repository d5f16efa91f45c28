/*
 * A compound Android view that inflates an alert layout into itself and shows a text line with an
 * alert icon. The component, the text and the icon are hidden together when the given text has no
 * value.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    public class AlertLabelComponent : LinearLayout
    {
        readonly BaseActivity parent;

        public AlertLabelComponent(Context context) : this(context, default(IAttributeSet), 0) { }
        public AlertLabelComponent(Context context, IAttributeSet attributes) : this(context, attributes, 0) { }

        public AlertLabelComponent(Context context, IAttributeSet attributes, int defStyle) 
            : base(context, attributes, defStyle)
        {
            var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Attaching to this (true) makes the inflated views children of this LinearLayout, so
            // the FindViewById calls below can find them.
            layoutInflater.Inflate(Resource.Layout.LookupComponents_AlertLabelComponent, this, true);
            
            parent = context.CastAs<BaseActivity>();
        }

        public void SetTextAndVisibility(string text)
        {
            this.SetVisibility(text.HasValue());
            FindViewById<TextView>(Resource.Id.text).SetTextAndVisibility(text);
            FindViewById<ImageView>(Resource.Id.alert_icon).SetVisibility(text.HasValue());
        }

        /// <summary>
        /// Unlike SetTextAndVisibility, setting Text only changes the label and leaves the
        /// visibility of the component, label and icon as it was.
        /// </summary>
        public string Text { set { FindViewById<TextView>(Resource.Id.text).Text = value; } }
    }
}
