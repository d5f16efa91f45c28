using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The further details that the device config asks of a new asset (AddNewEnterCustomAssetInfo),
    /// each field drawn for its data type.
    /// </summary>
    [Activity]
    public class AddNewEnterCustomAssetInfoActivity : BaseActionActivity, IAddNewEnterCustomAssetInfoAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.add_new_enter_custom_asset_info);
            SetupActionBar(true);
            AddNewEnterCustomAssetInfoController.Create(this);
        }

        public IEnumerable<CustomAssetInfoField> CustomAssetInfoFields
        {
            set
            {
                var fields = FindViewById<LinearLayout>(Resource.Id.custom_asset_info_fields);
                fields.RemoveAllViews();
                var renderer = new CustomAssetInfoFieldRenderer(this, fields);
                foreach (var customAssetInfoField in value)
                {
                    renderer.Render(customAssetInfoField);
                }
            }
        }
    }
}
