using Android.App;
using Android.OS;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The reason of the action, one of the options of a custom asset info type (SelectCustomAssetInfoTypeOption,
    /// the first step of removing assets from a lot).
    /// </summary>
    [Activity]
    public class SelectCustomAssetInfoTypeOptionActivity : BaseActionActivity, ISelectCustomAssetInfoTypeOptionAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_custom_asset_info_type_option);
            SetupActionBar(true);
            _ = new SelectCustomAssetInfoTypeOptionController<RemoveFromLotAction>(this);
        }

        public ISearchableRowComponentAdapter ReasonRow => FindViewById<SearchableRowComponent>(Resource.Id.custom_asset_info_option_reason);
    }
}
