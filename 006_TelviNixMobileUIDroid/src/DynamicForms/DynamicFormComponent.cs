using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.DynamicForms
{
    /// <summary>
    /// A dynamic form shown in a screen's layout (its fields in dynamic_form_fields, its warning in
    /// dynamic_form_warning), each field drawn by its renderer (DynamicFormRendererFactory): the form of
    /// a dynamic form step, and the missing properties of an asset.
    /// </summary>
    public class DynamicFormComponent : IDynamicFormComponentAdapter
    {
        private readonly BaseActivity activity;
        private readonly Dictionary<string, LabelValueControlPair> voiceEnabledControlMap;
        private readonly Dictionary<View, Action<string>> hardwareScans = new Dictionary<View, Action<string>>();

        /// <param name="voiceEnabledControlMap">The screen's voice-enabled fields, which the renderers fill.</param>
        public DynamicFormComponent(BaseActivity activity, Dictionary<string, LabelValueControlPair> voiceEnabledControlMap)
        {
            this.activity = activity;
            this.voiceEnabledControlMap = voiceEnabledControlMap;
        }

        public void Render(IEnumerable<DynamicFormField> dynamicFormFields, bool isVoiceEntryEnabled)
        {
            var root = activity.FindViewById<LinearLayout>(Resource.Id.dynamic_form_fields);
            root.RemoveAllViews();
            hardwareScans.Clear();
            voiceEnabledControlMap.Clear();
            var parameters = new RenderParameters(activity, root, hardwareScans, isVoiceEntryEnabled, voiceEnabledControlMap, activity as IVoiceEntrySupportedAdapter);
            var factory = new DynamicFormRendererFactory();
            foreach (var field in dynamicFormFields)
            {
                factory.GetRendererFor(field).Render(field, parameters);
            }

            activity.InitializeVoiceEntry(isVoiceEntryEnabled);
        }

        public string WarningMessage
        {
            set => activity.RunOnUiThread(() => activity.FindViewById<TextView>(Resource.Id.dynamic_form_warning).SetTextAndVisibility(value));
        }

        /// <summary>
        /// A scan goes to the focused field that takes scans, else to the first one.
        /// </summary>
        public void HandleHardwareScan(string value)
        {
            var focused = activity.CurrentFocus;
            var handler = focused != null && hardwareScans.TryGetValue(focused, out var scan) ? scan : hardwareScans.Values.FirstOrDefault();
            handler?.Invoke(value);
        }
    }
}
