/*
 * A compound view that shows asset search results in a swipeable ViewPager2, one page per result,
 * plus an optional message line. A tab strip appears only when there is more than one result.
 * Setting Results rebuilds the pager adapter and tabs, and ClearResults reuses that setter with an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager2.Widget;
using Google.Android.Material.Tabs;
using TelviNix.Mobile;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    public class AssetDepartmentLookupComponent : LinearLayout, IAssetDepartmentLookupComponentAdapter
    {
        readonly BaseActivity parent;

        public AssetDepartmentLookupComponent(Context context) : this(context, default(IAttributeSet), 0) { }
        public AssetDepartmentLookupComponent(Context context, IAttributeSet attributes) : this(context, attributes, 0) { }

        public AssetDepartmentLookupComponent(Context context, IAttributeSet attributes, int defStyle) 
            : base(context, attributes, defStyle)
        {
            // The activity is passed to each new pager adapter that the Results setter builds.
            parent = context.CastAs<BaseActivity>();

            var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            layoutInflater.Inflate(Resource.Layout.LookupComponents_AssetDepartmentLookupControl, this, true);
        }

        public List<AssetSearchResult> Results
        {
            set
            {
                var viewPager = FindViewById<ViewPager2>(Resource.Id.asdl_lookup_component_tab_pager);
                viewPager.Adapter = new AssetDepartmentLookupResultPagerAdapter(parent, value);
                
                var tabLayout = FindViewById<TabLayout>(Resource.Id.tab_layout);
                // Example: 3 results give three tabs whose headers are the localized header
                // formatted with 1, 2 and 3; a single result or an empty list hides the tab strip.
                var hasMultipleResults = value.Count > 1;
                tabLayout.SetVisibility(hasMultipleResults);

                if (hasMultipleResults)
                {
                    var strategy = new TabConfigurationStrategy
                    (
                        Enumerable.Range(1, value.Count)
                          .Select(x => LocalizableStrings.AssetSearchResultHeader.FormatUsing(x))
                          .ToArray()
                    );
                    // Each assignment with multiple results creates and attaches a new mediator.
                    // It binds the tab layout to the pager's pages using the prebuilt titles.
                    new TabLayoutMediator(tabLayout, viewPager, strategy).Attach();
                }
            }
        }

        public string Message
        {
            set
            {
                var textView = FindViewById<TextView>(Resource.Id.message);
                textView.Text = value;
                textView.SetVisibility(value.HasValue());
            }
        }

        /// <summary>
        /// An empty list gives the pager an empty adapter and hides the tabs.
        /// </summary>
        public void ClearResults() => Results = new List<AssetSearchResult>();
    }
}
