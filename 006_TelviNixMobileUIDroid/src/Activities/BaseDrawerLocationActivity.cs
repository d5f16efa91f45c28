using Android.OS;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Base of the drawer's screens that choose one location from a searchable list (the truck, the
    /// working location): instructions over the list, which is locked while the network is away.
    /// </summary>
    public abstract class BaseDrawerLocationActivity : BaseModalActivity, IRequireNetworkConnectivity
    {
        private string warningMessage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.search_modal);
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.search_modal_search);

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.search_modal_instructions).SetTextAndVisibility(value);
        }

        /// <summary>
        /// The choice can be made only while online, since it starts a sync.
        /// </summary>
        protected bool SelectionEnabled
        {
            set => SearchableListComponent.Disabled = !value;
        }

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.search_modal_warning).SetTextAndVisibility(value);
            }
        }
    }
}
