/*
 * Styles a text label while its field takes part in voice entry: bold with the active colour and
 * scrolled into view while active, italic with another colour once it is the last active field.
 * Deactivation restores the colour and typeface saved before the first styling call.
 */
using Android.Graphics;
using Android.Widget;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;

namespace TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry
{
    public class VoiceEntryEnabledTextFieldLabel : IVoiceEntryEnabledLabelControl
    {
        private readonly TextView label;
        /// <summary>
        /// Stays null until the first activate or last-active call, and once set is never replaced,
        /// so it always holds the label's look from before voice entry.
        /// </summary>
        private VoiceEntryControlProperties originalControlProperties;

        public VoiceEntryEnabledTextFieldLabel(TextView textView)
        {
            label = textView;
        }

        public void ActivateForVoiceEntry()
        {
            if (label == null)
            {
                return;
            }

            SaveOriginalControlProperties();
            label.SetTextColor(Resource.Color.voice_entry_active_label.ToAndroidColor());
            label.SetTypeface(null, TypefaceStyle.Bold);
            label.ScrollToField();
        }

        public void DeactivateFromVoiceEntry()
        {
            // Nothing has been saved before the first styling call, so there is nothing to restore
            // and the label keeps its current look.
            if (label == null || originalControlProperties == null)
            {
                return;
            }

            if (originalControlProperties.TextColor != null)
            {
                label.SetTextColor(originalControlProperties.TextColor);
            }

            if (originalControlProperties.Typeface != null)
            {
                label.Typeface = originalControlProperties.Typeface;
            }
        }

        public void SetAsLastActiveField()
        {
            if (label == null)
            {
                return;
            }

            SaveOriginalControlProperties();
            label.SetTextColor(Resource.Color.voice_entry_last_active_label.ToAndroidColor());
            label.SetTypeface(null, TypefaceStyle.Italic);
        }

        private void SaveOriginalControlProperties()
        {
            // Keeping the first capture means later calls do not save an already restyled look as
            // the original.
            if (originalControlProperties == null)
            {
                originalControlProperties = new VoiceEntryControlProperties()
                {
                    TextColor = label.TextColors,
                    Typeface = label.Typeface
                };
            }
        }
    }
}
