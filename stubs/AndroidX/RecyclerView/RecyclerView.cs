// Stand-in for AndroidX.RecyclerView.Widget: RecyclerView, its Adapter and ViewHolder. On the host a
// recycler view binds a holder for every item (there is no screen to limit it to the visible rows),
// keeping holders of the same view type for reuse, and binds again whenever the adapter reports a change.
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView : ViewGroup
    {
        private Adapter adapter;
        private List<ViewHolder> holders = new List<ViewHolder>();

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
            adapter?.Detach(this);
            adapter = value;
            adapter?.Attach(this);
            holders = new List<ViewHolder>();
            BindAll();
        }

        public LayoutManager GetLayoutManager() => layoutManager;

        public void SetLayoutManager(LayoutManager value) => layoutManager = value;

        private LayoutManager layoutManager;

        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < holders.Count ? holders[position] : null;

        public void ScrollToPosition(int position)
        {
        }

        public void SmoothScrollToPosition(int position)
        {
        }

        /// <summary>
        /// Binds a holder for every position, reusing the old holders of the same view type.
        /// </summary>
        internal void BindAll()
        {
            var spare = holders;
            holders = new List<ViewHolder>();
            RemoveAllViews();
            if (adapter == null)
            {
                return;
            }

            for (var position = 0; position < adapter.ItemCount; position++)
            {
                var viewType = adapter.GetItemViewType(position);
                var holder = spare.FirstOrDefault(h => h.ItemViewType == viewType);
                if (holder != null)
                {
                    spare.Remove(holder);
                }
                else
                {
                    holder = adapter.OnCreateViewHolder(this, viewType);
                    holder.ItemViewType = viewType;
                }

                holder.Position = position;
                holders.Add(holder);
                holder.ItemView.Parent?.RemoveView(holder.ItemView);
                AddView(holder.ItemView);
                adapter.OnBindViewHolder(holder, position);
            }
        }

        public abstract partial class Adapter : Java.Lang.Object
        {
            private readonly List<RecyclerView> attached = new List<RecyclerView>();

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => -1;

            internal void Attach(RecyclerView view) => attached.Add(view);

            internal void Detach(RecyclerView view) => attached.Remove(view);

            private void Changed()
            {
                foreach (var view in attached.ToList())
                {
                    view.BindAll();
                }
            }

            public void NotifyDataSetChanged() => Changed();

            public void NotifyItemChanged(int position) => Changed();

            public void NotifyItemInserted(int position) => Changed();

            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Changed();

            public void NotifyItemRemoved(int position) => Changed();
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null");
            }

            public View ItemView { get; }

            public int ItemViewType { get; internal set; }

            internal int Position { get; set; } = -1;

            public int AdapterPosition => Position;

            public int LayoutPosition => Position;
        }

        public abstract partial class LayoutManager : Java.Lang.Object
        {
        }
    }

    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1;
        public const int Horizontal = 0;

        public LinearLayoutManager(Context context)
            : this(context, Vertical, false)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
            ReverseLayout = reverseLayout;
        }

        public int Orientation { get; }

        public bool ReverseLayout { get; }
    }
}
