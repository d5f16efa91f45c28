using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.FOT;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The customer step of a follow-on tracker's action, with its "no change" choice on a move.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class SelectFotHolderActivity : BaseSearchableListActivity, ICommonSearchableListAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_from_list);
            SelectFotHolderController.Create(this);
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.searchableListComponent);
    }
}
