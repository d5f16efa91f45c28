/*
 * Carries the shared context that every dynamic-form renderer receives: the activity used to
 * inflate views and show dialogs, the root layout each renderer appends its view to, the
 * hardware-scan map, and the voice-entry flag, control map and adapter.
 */
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;

namespace TelviNix.Mobile.UI.Droid.DynamicForms
{
    public class RenderParameters
    {
        public RenderParameters(BaseActivity context, LinearLayout root, Dictionary<View, Action<string>> hardwareScans, bool isVoiceEntryEnabled, Dictionary<string, LabelValueControlPair> voiceEnabledControlMap, IVoiceEntrySupportedAdapter voiceEntrySupportedAdapter)
        {
            Context = context;
            Root = root;
            HardwareScans = hardwareScans;
            VoiceEnabledControlMap = voiceEnabledControlMap;
            IsVoiceEntryEnabled = isVoiceEntryEnabled;
            VoiceEntrySupportedAdapter = voiceEntrySupportedAdapter;
        }

        public BaseActivity Context { get; }

        public LinearLayout Root { get; }

        public Dictionary<View, Action<string>> HardwareScans { get; }

        /// <summary>
        /// IsVoiceEntryEnabled is the only settable property; every other value is fixed at
        /// construction.
        /// </summary>
        public bool IsVoiceEntryEnabled { get; set; }

        /// <summary>
        /// Renderers add entries keyed by the field label, so labels must be unique within one map.
        /// </summary>
        public Dictionary<string, LabelValueControlPair> VoiceEnabledControlMap { get; }

        public IVoiceEntrySupportedAdapter VoiceEntrySupportedAdapter { get; }
    }
}
