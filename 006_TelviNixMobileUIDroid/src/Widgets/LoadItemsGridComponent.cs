using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// The load lines of a truck, trip or transfer with the ordered and actual quantities and their
    /// totals. Tapping a line edits it while editing is enabled; a long press completes a line where
    /// a swipe would.
    /// </summary>
    public class LoadItemsGridComponent : LinearLayout, ILoadItemsGridComponentAdapter
    {
        private readonly LoadLineItemAdapter adapter = new LoadLineItemAdapter();
        private Func<LoadLineItem, Task> lineItemSelected;
        private Func<LoadLineItem, Task> setHardGoodsCompleted;
        private Func<LoadLineItem, bool> canSwipeToComplete;
        private bool editEnabled;
        private bool swipeEnabled;

        public LoadItemsGridComponent(Context context) : this(context, null)
        {
        }

        public LoadItemsGridComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.load_items_grid_component, this, true);
            OrderedLabel = LocalizableStrings.LabelOrdered;
            adapter.OnClick = async row =>
            {
                if (editEnabled && lineItemSelected != null && !row.IsSection)
                {
                    await lineItemSelected(row.Model);
                }
            };
            adapter.OnLongPress = async row =>
            {
                if (swipeEnabled && setHardGoodsCompleted != null && !row.IsSection && (canSwipeToComplete?.Invoke(row.Model) ?? true))
                {
                    await setHardGoodsCompleted(row.Model);
                }
            };
            var list = FindViewById<RecyclerView>(Resource.Id.load_items_list);
            list.SetLayoutManager(new LinearLayoutManager(context));
            list.SetAdapter(adapter);
        }

        public IEnumerable<LoadLineItem> LineItems
        {
            set => adapter.Update((value ?? []).Select(l => new SectionModel<LoadLineItem> { Model = l }).ToList());
        }

        public Func<LoadLineItem, Task> LineItemSelected { set => lineItemSelected = value; }

        public bool EditEnabled { set => editEnabled = value; }

        public bool SwipeEnabled { set => swipeEnabled = value; }

        public string SwipeItemText { set { } }

        public Func<LoadLineItem, Task> SetHardGoodsCompleted { set => setHardGoodsCompleted = value; }

        public bool ShowReasonCode
        {
            set
            {
                adapter.ShowReasonCode = value;
                adapter.NotifyDataSetChanged();
            }
        }

        public string OrderedLabel { set => FindViewById<TextView>(Resource.Id.load_items_ordered_label).Text = value; }

        public decimal OrderedTotal { set => FindViewById<TextView>(Resource.Id.load_items_ordered_total).Text = value.ToString("0.####"); }

        public decimal ActualTotal { set => FindViewById<TextView>(Resource.Id.load_items_actual_total).Text = value.ToString("0.####"); }

        public Func<LoadLineItem, bool> CanSwipeToComplete { set => canSwipeToComplete = value; }

        public bool GroupInSections
        {
            set
            {
                adapter.ShowSections = value;
                adapter.Update(adapter.Data.Where(d => !d.IsSection).ToList());
            }
        }

        public void HideOrderInfo()
        {
            adapter.ShowOrdered = false;
            adapter.ShowSections = false;
            adapter.Update(adapter.Data.Where(d => !d.IsSection).ToList());
            FindViewById<View>(Resource.Id.load_items_ordered_label).SetVisibility(false);
            FindViewById<View>(Resource.Id.load_items_ordered_total).SetVisibility(false);
        }
    }
}
