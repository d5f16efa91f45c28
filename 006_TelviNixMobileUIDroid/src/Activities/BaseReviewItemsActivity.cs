using Android.OS;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Base of the screens that review entered items: the items in sections, tapping a row selects or
    /// clears it, and the context menu acts on the selection.
    /// </summary>
    public abstract class BaseReviewItemsActivity : BaseModalActivity, IRequireNetworkConnectivity
    {
        private readonly EnteredItemAdapter adapter = new EnteredItemAdapter();
        private List<IEnteredItem> enteredItems = new List<IEnteredItem>();
        private string warningMessage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.review_items);
            var list = FindViewById<RecyclerView>(Resource.Id.review_items_list);
            list.SetLayoutManager(new LinearLayoutManager(this));
            list.SetAdapter(adapter);
            adapter.ShowSections = ShowsDirections;
        }

        /// <summary>
        /// Whether the items stand under headers of their direction (ship or return); a load has none.
        /// </summary>
        protected virtual bool ShowsDirections => true;

        public IContextMenuComponentAdapter ContextMenuComponent => FindViewById<ContextMenuComponent>(Resource.Id.context_menu);

        public List<IEnteredItem> EnteredItems
        {
            set
            {
                enteredItems = value ?? new List<IEnteredItem>();
                adapter.Update(enteredItems.Select(i => new SectionModel<IEnteredItem> { Model = i }));
            }
        }

        public IEnumerable<IEnteredItem> SelectedItems => adapter.SelectedEnteredItems;

        public Action ItemSelected
        {
            set => adapter.OnSelectionChanged = value;
        }

        public EnteredItemFormatter EnteredItemFormatter
        {
            set
            {
                adapter.Formatter = value;
                adapter.NotifyDataSetChanged();
            }
        }

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.review_items_warning).SetTextAndVisibility(value);
            }
        }

        /// <summary>
        /// Back leaves the review as Done does, with what is left entered.
        /// </summary>
        public override void OnBackPressed()
        {
            if (Done != null)
            {
                Done();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        public void DeselectAllItems() => adapter.DeselectAll();

        public void SelectItems(Func<IEnteredItem, bool> shouldSelect, bool deselectOthers = false) => adapter.Select(shouldSelect, deselectOthers);

        /// <summary>
        /// Selects the item at this position of the entered items (section headers aside).
        /// </summary>
        public void SelectEntry(int position) => SelectItems(item => item == enteredItems.ElementAtOrDefault(position));
    }
}
