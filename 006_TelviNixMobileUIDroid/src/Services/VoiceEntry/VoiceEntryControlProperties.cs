/*
 * Holds a control's background, tint list, text colour and typeface as one settable group of
 * values.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace TelviNix.Mobile.UI.Droid.Services.VoiceEntry
{
    public class VoiceEntryControlProperties
    {
        public Drawable Background { get; set; }
        public ColorStateList BackgroundTintList { get; set; }
        public ColorStateList TextColor { get; set; }
        public Typeface Typeface { get; set; }
    }
}
