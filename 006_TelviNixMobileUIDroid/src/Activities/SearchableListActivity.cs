using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Modal screen that picks one item of a searchable list (SearchOptions); tapping or scanning an
    /// item closes it with that item, back closes it without one.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class SearchableListActivity : BaseModalActivity, ISearchableListAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.searchable_list);
            SearchableListController.Create(this, NavigationData.For(Intent).GetOptions<SearchOptions>());
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.searchableListComponent);
    }
}
