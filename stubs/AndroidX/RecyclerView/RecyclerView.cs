// Stand-in for AndroidX.RecyclerView.Widget: the RecyclerView, its Adapter and ViewHolder (the bases of
// the app's recycler adapters and of ViewPager2's adapter) and LinearLayoutManager. As a ListView on
// the host, a RecyclerView with a layout manager makes a row for every item of its adapter (a view
// holder, reused at the same position while its view type stays), remakes them when the adapter
// reports a change, and lets the host print and tap its rows by number.
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView : ViewGroup, IRowsView
    {
        private readonly List<ViewHolder> holders = new List<ViewHolder>();
        private Adapter adapter;
        private LayoutManager layoutManager;

        public RecyclerView(Context context)
            : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public Adapter GetAdapter() => adapter;

        public void SetAdapter(Adapter value)
        {
            adapter?.Views.Remove(this);
            adapter = value;
            adapter?.Views.Add(this);
            LayoutRows();
        }

        public void SetLayoutManager(LayoutManager value)
        {
            layoutManager = value;
            LayoutRows();
        }

        IReadOnlyList<View> IRowsView.Rows => holders.Select(h => h.ItemView).ToList();

        bool IRowsView.IsRowChecked(int position) => holders[position].ItemView.Selected;

        bool IRowsView.TapRow(int position) =>
            Enabled && position >= 0 && position < holders.Count && holders[position].ItemView.Enabled && holders[position].ItemView.PerformClick();

        /// <summary>
        /// Binds a row for every item, as a device does for the rows it scrolls into view.
        /// </summary>
        private void LayoutRows()
        {
            RemoveAllViews();
            var old = holders.ToList();
            holders.Clear();
            if (adapter == null || layoutManager == null)
            {
                return;
            }

            for (var position = 0; position < adapter.ItemCount; position++)
            {
                var viewType = adapter.GetItemViewType(position);
                var holder = position < old.Count && old[position].ItemViewType == viewType ? old[position] : adapter.OnCreateViewHolder(this, viewType);
                holder.ItemViewType = viewType;
                adapter.OnBindViewHolder(holder, position);
                holders.Add(holder);
                AddView(holder.ItemView);
            }
        }

        public abstract partial class Adapter : Java.Lang.Object
        {
            /// <summary>
            /// The recycler views that show this adapter.
            /// </summary>
            internal List<RecyclerView> Views { get; } = new List<RecyclerView>();

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => -1;

            public void NotifyDataSetChanged() => Views.ToList().ForEach(v => v.LayoutRows());

            public void NotifyItemChanged(int position) => NotifyDataSetChanged();

            public void NotifyItemInserted(int position) => NotifyDataSetChanged();

            public void NotifyItemRangeInserted(int positionStart, int itemCount) => NotifyDataSetChanged();

            public void NotifyItemRemoved(int position) => NotifyDataSetChanged();
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null");
            }

            public View ItemView { get; }

            public int ItemViewType { get; internal set; }
        }

        public abstract partial class LayoutManager : Java.Lang.Object
        {
        }
    }

    /// <summary>
    /// Lays the rows out in one column; the host draws nothing, so it only lets the rows be made.
    /// </summary>
    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context)
        {
        }
    }
}
