using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The asset family step of a secondary workflow (reclassifying by family).
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class SecondarySelectAssetFamilyActivity : BaseSecondaryWorkflowActivity, ISecondarySearchableListAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_secondary_list);
            SecondarySelectAssetFamilyController.Create(this);
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.searchableListComponent);
    }
}
