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
    public class DynamicFormActivity : BaseActionActivity, IDynamicFormAdapter
    {
        private DynamicFormComponent dynamicFormComponent;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.dynamic_form);
            SetupActionBar(true);
            dynamicFormComponent = new DynamicFormComponent(this, VoiceEnabledControlMap);
            DynamicFormController.Create(this, NavigationData.For(Intent).GetOptions<DynamicFormOptions>());
        }

        public IDynamicFormComponentAdapter DynamicFormComponent => dynamicFormComponent;

        public string ViewTitle
        {
            set => SupportActionBar.Title = value;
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
