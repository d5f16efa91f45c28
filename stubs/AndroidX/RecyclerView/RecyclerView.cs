// Stand-in for AndroidX.RecyclerView.Widget: RecyclerView's Adapter and ViewHolder, the bases of the
// app's recycler adapters and of ViewPager2's adapter. No screen of the app shows a RecyclerView, so
// an adapter's change notices reach no view.
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView
    {
        public abstract partial class Adapter : Java.Lang.Object
        {
            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => -1;

            public void NotifyDataSetChanged()
            {
            }

            public void NotifyItemChanged(int position)
            {
            }

            public void NotifyItemInserted(int position)
            {
            }

            public void NotifyItemRangeInserted(int positionStart, int itemCount)
            {
            }

            public void NotifyItemRemoved(int position)
            {
            }
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null");
            }

            public View ItemView { get; }
        }
    }
}
