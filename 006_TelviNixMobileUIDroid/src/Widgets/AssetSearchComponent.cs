using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager2.Widget;
using Google.Android.Material.Tabs;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// The assets an asset search found, one page each (with a tab a page when there are several),
    /// each with its history, notes, container items and parent container; or the message of why
    /// none was found.
    /// </summary>
    public class AssetSearchComponent : LinearLayout, IAssetSearchComponentAdapter
    {
        private readonly BaseActivity activity;
        private Func<int, Task> showHistory;
        private Func<AssetSearchResult, Task> showAssetNotes;
        private Func<AssetSearchResult, Task> showContainerItems;
        private Func<AssetSearchResult, Task> showParentContainer;
        private bool isVolumeShown;

        public AssetSearchComponent(Context context) : this(context, null)
        {
        }

        public AssetSearchComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            activity = context.CastAs<BaseActivity>();
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.asset_search_component, this, true);
        }

        public Func<int, Task> ShowHistory
        {
            set => showHistory = value;
        }

        public Func<AssetSearchResult, Task> ShowAssetNotes
        {
            set => showAssetNotes = value;
        }

        public Func<AssetSearchResult, Task> ShowContainerItems
        {
            set => showContainerItems = value;
        }

        public Func<AssetSearchResult, Task> ShowParentContainer
        {
            set => showParentContainer = value;
        }

        public bool IsVolumeShown
        {
            set => isVolumeShown = value;
        }

        public void ClearResults() => Results = new List<AssetSearchResult>();

        public List<AssetSearchResult> Results
        {
            set => activity.RunOnUiThread(() =>
            {
                var results = value ?? new List<AssetSearchResult>();
                var pager = FindViewById<ViewPager2>(Resource.Id.asset_search_pager);
                pager.Adapter = new AssetSearchResultPagerAdapter(activity, results, showHistory, showAssetNotes, showContainerItems, showParentContainer, isVolumeShown);

                var tabs = FindViewById<TabLayout>(Resource.Id.asset_search_tabs);
                tabs.SetVisibility(results.Count > 1);
                if (results.Count > 1)
                {
                    var headers = Enumerable.Range(1, results.Count).Select(x => LocalizableStrings.AssetSearchResultHeader.FormatUsing(x)).ToArray();
                    new TabLayoutMediator(tabs, pager, new TabConfigurationStrategy(headers)).Attach();
                }
            });
        }

        public string Message
        {
            set => activity.RunOnUiThread(() => FindViewById<TextView>(Resource.Id.asset_search_message).SetTextAndVisibility(value));
        }
    }
}
