// Stand-in for AndroidX.ViewPager2: a pager that shows one page of its adapter at a time, and
// FragmentStateAdapter, whose pages are fragments. The pager makes the current page's fragment (once
// per position) and shows its view.
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.Fragment.App;

namespace AndroidX.ViewPager2.Widget
{
    public partial class ViewPager2 : ViewGroup
    {
        private RecyclerView.Widget.RecyclerView.Adapter adapter;
        private int currentItem;

        public ViewPager2(Context context)
            : base(context)
        {
        }

        public ViewPager2(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public RecyclerView.Widget.RecyclerView.Adapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                currentItem = 0;
                ShowPage();
            }
        }

        public int CurrentItem
        {
            get => currentItem;
            set
            {
                currentItem = value;
                ShowPage();
            }
        }

        public event EventHandler<int> PageSelected;

        private void ShowPage()
        {
            RemoveAllViews();
            if (adapter is Adapter.FragmentStateAdapter pages && currentItem < pages.ItemCount)
            {
                pages.ShowPage(this, currentItem);
            }

            PageSelected?.Invoke(this, currentItem);
        }
    }
}

namespace AndroidX.ViewPager2.Adapter
{
    public abstract partial class FragmentStateAdapter : RecyclerView.Widget.RecyclerView.Adapter
    {
        private readonly FragmentActivity activity;
        private readonly Dictionary<int, AndroidX.Fragment.App.Fragment> pages = new Dictionary<int, AndroidX.Fragment.App.Fragment>();

        protected FragmentStateAdapter(FragmentActivity fragmentActivity)
        {
            activity = fragmentActivity;
        }

        public abstract AndroidX.Fragment.App.Fragment CreateFragment(int position);

        public override RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) =>
            throw new Java.Lang.IllegalStateException("A FragmentStateAdapter shows its pages in a ViewPager2.");

        public override void OnBindViewHolder(RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
        }

        /// <summary>
        /// Puts the page's fragment in the pager, making it on first use.
        /// </summary>
        internal void ShowPage(Widget.ViewPager2 pager, int position)
        {
            if (pages.TryGetValue(position, out var existing) && existing.View != null)
            {
                pager.AddView(existing.View);
                return;
            }

            var fragment = CreateFragment(position);
            pages[position] = fragment;
            activity.SupportFragmentManager.Add(fragment, pager.Id, "f" + position, pager);
        }
    }
}
