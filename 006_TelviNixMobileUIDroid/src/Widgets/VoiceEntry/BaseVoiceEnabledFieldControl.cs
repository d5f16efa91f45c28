using Android.Graphics;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;

namespace TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry
{
    /// <summary>
    /// Base of the voice-entry value controls: while active the control's view is highlighted and
    /// brought into view; deactivating puts its look back.
    /// </summary>
    public abstract class BaseVoiceEnabledFieldControl
    {
        private readonly View view;
        private VoiceEntryControlProperties originalProperties;

        protected BaseVoiceEnabledFieldControl(View view)
        {
            this.view = view;
        }

        public virtual void ActivateForVoiceEntry()
        {
            if (view == null)
            {
                return;
            }

            originalProperties ??= new VoiceEntryControlProperties
            {
                Background = view.Background,
                BackgroundTintList = view.BackgroundTintList
            };
            view.SetBackgroundColor(Resource.Color.voice_entry_active_field_background.ToAndroidColor());
            view.ScrollToField();
        }

        public virtual void DeactivateFromVoiceEntry()
        {
            if (view == null || originalProperties == null)
            {
                return;
            }

            view.Background = originalProperties.Background;
            view.BackgroundTintList = originalProperties.BackgroundTintList;
            originalProperties = null;
        }

        /// <summary>
        /// Empties the control's value; controls with a value to clear override this.
        /// </summary>
        public virtual void ClearValue()
        {
            switch (view)
            {
                case TextView textView:
                    textView.Text = string.Empty;
                    break;
                case ListView listView:
                    listView.ClearChoices();
                    break;
            }
        }
    }
}
