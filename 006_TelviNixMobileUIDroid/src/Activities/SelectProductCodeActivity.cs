using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The action's product code step, with voice entry.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class SelectProductCodeActivity : BaseSearchableListActivity, ISelectProductCodeAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_from_list);
            SelectProductCodeController.Create(this);
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.searchableListComponent);
    }
}
