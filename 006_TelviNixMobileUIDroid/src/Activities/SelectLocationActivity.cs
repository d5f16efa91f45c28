using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The action's location step: a branch location kept in the action data; for an order being created, the
    /// branch location or the customer the order goes to.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class SelectLocationActivity : BaseSearchableListActivity, ICommonSearchableListAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_from_list);

            if (Action is CreateOrderAction)
            {
                SelectLocationOrHolderController.Create(this);
            }
            else
            {
                SelectLocationController.Create(this);
            }
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.searchableListComponent);
    }
}
