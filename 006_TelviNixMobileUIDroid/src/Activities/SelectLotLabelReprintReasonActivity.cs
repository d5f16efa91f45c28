using Android.App;
using Android.OS;
using Android.Views;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The reason a lot label is reprinted, chosen from the configured reasons (the reprint reason
    /// secondary workflow's first step).
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class SelectLotLabelReprintReasonActivity : BaseSecondaryWorkflowActivity, ISelectLotLabelReprintReasonAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_secondary_list);
            SelectLotLabelReprintReasonController.Create(this);
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.searchableListComponent);
    }
}
