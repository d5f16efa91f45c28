using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The product code step of classifying or reclassifying an asset in a secondary workflow; the
    /// asset with its new product code is the step's result.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class SelectAssetProductCodeActivity : BaseSecondaryWorkflowActivity, ISelectAssetProductCodeAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_secondary_list);
            AssetClassificationSelectProductCodeController.Create(this);
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.searchableListComponent);

        public void SetNextLabelToDone() => NextLabel = LocalizableStrings.MenuDone;
    }
}
