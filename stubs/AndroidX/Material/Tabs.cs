// Stand-in for Google.Android.Material.Tabs: TabLayout, a row of tabs, and TabLayoutMediator, which
// makes one tab per page of a ViewPager2 (configured by the strategy) and keeps the selected tab and
// the current page together.
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.ViewPager2.Widget;

namespace Google.Android.Material.Tabs
{
    public partial class TabLayout : ViewGroup
    {
        private readonly List<Tab> tabs = new List<Tab>();

        public TabLayout(Context context)
            : base(context)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public int SelectedTabPosition { get; private set; } = -1;

        public event EventHandler<int> TabSelected;

        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;

        public Tab NewTab() => new Tab(this);

        public void AddTab(Tab tab)
        {
            tab.Position = tabs.Count;
            tabs.Add(tab);
            if (SelectedTabPosition < 0)
            {
                SelectedTabPosition = 0;
            }
        }

        public void RemoveAllTabs()
        {
            tabs.Clear();
            SelectedTabPosition = -1;
        }

        public void SelectTab(Tab tab)
        {
            SelectedTabPosition = tab.Position;
            TabSelected?.Invoke(this, tab.Position);
        }

        public partial class Tab : Java.Lang.Object
        {
            internal Tab(TabLayout parent)
            {
                Parent = parent;
            }

            public TabLayout Parent { get; }

            public int Position { get; internal set; }

            /// <summary>
            /// The host draws no tab, so its text is not kept.
            /// </summary>
            public Tab SetText(string text) => this;

            public void Select() => Parent.SelectTab(this);
        }
    }

    public sealed partial class TabLayoutMediator : Java.Lang.Object
    {
        private readonly TabLayout tabLayout;
        private readonly ViewPager2 viewPager;
        private readonly ITabConfigurationStrategy strategy;

        public TabLayoutMediator(TabLayout tabLayout, ViewPager2 viewPager, ITabConfigurationStrategy tabConfigurationStrategy)
        {
            this.tabLayout = tabLayout;
            this.viewPager = viewPager;
            strategy = tabConfigurationStrategy;
        }

        public void Attach()
        {
            var adapter = viewPager.Adapter ?? throw new Java.Lang.IllegalStateException("TabLayoutMediator attached before ViewPager2 has an adapter");
            tabLayout.RemoveAllTabs();
            for (var position = 0; position < adapter.ItemCount; position++)
            {
                var tab = tabLayout.NewTab();
                strategy.OnConfigureTab(tab, position);
                tabLayout.AddTab(tab);
            }

            tabLayout.TabSelected += (_, position) => viewPager.CurrentItem = position;
            viewPager.PageSelected += (_, position) =>
            {
                if (tabLayout.SelectedTabPosition != position && tabLayout.GetTabAt(position) is { } tab)
                {
                    tab.Select();
                }
            };
        }

        public partial interface ITabConfigurationStrategy
        {
            void OnConfigureTab(TabLayout.Tab tab, int position);
        }
    }
}
