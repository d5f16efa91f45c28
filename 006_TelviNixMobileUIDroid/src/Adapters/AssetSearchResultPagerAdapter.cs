/*
 * Feeds ViewPager2 one AssetSearchResultFragment per search result, and hands every page the same
 * callbacks and volume flag given at construction. The pager asks for ItemCount, then calls
 * CreateFragment for the positions it needs, so each fragment is built from the list entry at that
 * index.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Adapter;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Activities;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class AssetSearchResultPagerAdapter : FragmentStateAdapter
    {
        private readonly List<AssetSearchResult> data;
        private readonly Func<int, Task> showHistory;
        private readonly Func<AssetSearchResult, Task> showAssetNotes;
        private readonly Func<AssetSearchResult, Task> showContainerItems;
        private readonly Func<AssetSearchResult, Task> showParentContainer;
        private readonly bool isVolumeShown;

        /// <summary>
        /// The callbacks are stored as given, with no null checks, and are shared by all pages.
        /// </summary>
        public AssetSearchResultPagerAdapter(FragmentActivity context, List<AssetSearchResult> data, Func<int, Task> showHistory, Func<AssetSearchResult, Task> showAssetNotes, Func<AssetSearchResult, Task> showContainerItems, Func<AssetSearchResult, Task> showParentContainer, bool isVolumeShown) : base(context)
        {
            this.data = data;
            this.showHistory = showHistory;
            this.showAssetNotes = showAssetNotes;
            this.showContainerItems = showContainerItems;
            this.showParentContainer = showParentContainer;
            this.isVolumeShown = isVolumeShown;
        }

        /// <summary>
        /// A null list gives zero pages, so the pager never asks CreateFragment for a position.
        /// </summary>
        public override int ItemCount => data?.Count ?? 0;

        public override Fragment CreateFragment(int position)
        {
            return new AssetSearchResultFragment(data[position], showHistory, showAssetNotes, showContainerItems, showParentContainer, isVolumeShown);
        }
    }
}
