using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// The voice entry bar of a screen: the microphone button that turns listening on and off, and
    /// the instructions for the field being filled.
    /// </summary>
    public class VoiceEntryPanel : LinearLayout, IVoiceEntryManagementAdapter
    {
        private Func<Task> toggleListeningMode;

        public VoiceEntryPanel(Context context) : this(context, null)
        {
        }

        public VoiceEntryPanel(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.voice_entry_panel, this, true);
            FindViewById<ImageView>(Resource.Id.voice_entry_mic).Click += async (_, _) => await toggleListeningMode.SafeInvokeAsync();
        }

        public Func<Task> ToggleListeningMode
        {
            set => toggleListeningMode = value;
        }

        public void SetVoiceEntryActiveStateTo(bool isListeningMode)
        {
            FindViewById<ImageView>(Resource.Id.voice_entry_mic).Selected = isListeningMode;
            FindViewById<TextView>(Resource.Id.voice_entry_state).Text = isListeningMode ? LocalizableStrings.VoiceEntryListening : null;
        }

        public void SetVoiceEntryInstructions(string instructions)
        {
            FindViewById<TextView>(Resource.Id.voice_entry_instructions).SetTextAndVisibility(instructions);
        }

        public void SetVisibilityTo(bool visible) => this.SetVisibility(visible);
    }
}
