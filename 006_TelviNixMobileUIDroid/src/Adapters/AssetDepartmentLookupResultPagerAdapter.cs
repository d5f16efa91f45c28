/*
 * Supplies ViewPager2 with one AssetDepartmentLookupResultFragment per search result, creating
 * each page's fragment on demand from its position in the list.
 */
using System.Collections.Generic;
using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Adapter;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Activities;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class AssetDepartmentLookupResultPagerAdapter : FragmentStateAdapter
    {
        private readonly List<AssetSearchResult> data;

        public AssetDepartmentLookupResultPagerAdapter(FragmentActivity context, List<AssetSearchResult> data) : base(context)
        {
            this.data = data;
        }

        /// <summary>
        /// A null list yields zero pages instead of an exception.
        /// </summary>
        public override int ItemCount => data?.Count ?? 0;

        public override Fragment CreateFragment(int position)
        {
            return new AssetDepartmentLookupResultFragment(data[position]);
        }
    }
}
