using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.DynamicForms;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.Droid.Widgets;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A dynamic form step: the form's fields, each drawn by its renderer (DynamicFormRendererFactory).
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class DynamicFormActivity : BaseActionActivity, IDynamicFormAdapter, IDynamicFormComponentAdapter
    {
        private readonly Dictionary<View, Action<string>> hardwareScans = new Dictionary<View, Action<string>>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.dynamic_form);
            SetupActionBar(true);
            DynamicFormController.Create(this, NavigationData.For(Intent).GetOptions<DynamicFormOptions>());
        }

        public IDynamicFormComponentAdapter DynamicFormComponent => this;

        public string ViewTitle
        {
            set => SupportActionBar.Title = value;
        }

        public void Render(IEnumerable<DynamicFormField> dynamicFormFields, bool isVoiceEntryEnabled)
        {
            var root = FindViewById<LinearLayout>(Resource.Id.dynamic_form_fields);
            root.RemoveAllViews();
            hardwareScans.Clear();
            VoiceEnabledControlMap.Clear();
            var parameters = new RenderParameters(this, root, hardwareScans, isVoiceEntryEnabled, VoiceEnabledControlMap, this);
            var factory = new DynamicFormRendererFactory();
            foreach (var field in dynamicFormFields)
            {
                factory.GetRendererFor(field).Render(field, parameters);
            }

            InitializeVoiceEntry(isVoiceEntryEnabled);
        }

        public string WarningMessage
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.dynamic_form_warning).SetTextAndVisibility(value));
        }

        /// <summary>
        /// A scan goes to the focused field that takes scans, else to the first one.
        /// </summary>
        public void HandleHardwareScan(string value)
        {
            var focused = CurrentFocus;
            var handler = focused != null && hardwareScans.TryGetValue(focused, out var scan) ? scan : hardwareScans.Values.FirstOrDefault();
            handler?.Invoke(value);
        }
    }

    /// <summary>
    /// A generic action's record correlation (a maintenance group, for example), looked up on the
    /// server by its id.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class EnterRecordCorrelationIdActivity : BaseSearchableListActivity, IOnlineSearchableListAdapter
    {
        private string warningMessage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_record_correlation_id);
            EnterRecordCorrelationIdController.Create(this);
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.searchableListComponent);

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.record_correlation_warning).SetTextAndVisibility(value);
            }
        }
    }
}
