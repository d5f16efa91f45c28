using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The product code step of adding a new asset in a secondary workflow.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class SecondarySelectProductCodeActivity : BaseSecondaryWorkflowActivity, ISecondarySearchableListAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_secondary_list);
            SecondarySelectProductCodeController.Create(this);
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.searchableListComponent);
    }
}
