using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The action's customer step: a customer audit chooses its primary holder, the other actions
    /// the holder they keep in their action data.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class SelectHolderActivity : BaseSearchableListActivity, ICommonSearchableListAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_from_list);

            if (Action is CustomerAuditAction)
            {
                SelectPrimaryHolderForCustomerAuditController.Create(this);
            }
            else
            {
                SelectHolderController.Create(this);
            }
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.searchableListComponent);
    }
}
