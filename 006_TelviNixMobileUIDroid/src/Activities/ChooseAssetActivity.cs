using Android.App;
using Android.OS;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Choosing the asset that a key-field action works on among those its lookup found, or adding
    /// a new one (ChooseAsset).
    /// </summary>
    [Activity]
    public class ChooseAssetActivity : BaseActionActivity, IChooseAssetAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.choose_asset);
            SetupActionBar(true);
            ChooseAssetController.Create(this);
        }

        private ChooseAssetComponent Component => FindViewById<ChooseAssetComponent>(Resource.Id.choose_asset);

        public IChooseAssetComponentAdapter ChooseAssetComponent => Component;

        public string WarningMessage
        {
            get => Component.WarningMessage;
            set => Component.WarningMessage = value;
        }
    }

    /// <summary>
    /// Choosing the keyed-in asset among those its key fields found (ManualAssetEntryChooseAsset).
    /// </summary>
    [Activity]
    public class ManualAssetEntryChooseAssetActivity : BaseSecondaryWorkflowActivity, IManualAssetEntryChooseAssetAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.choose_asset);
            FindViewById(Resource.Id.bottomActionBar).SetVisibility(false);
            ManualAssetEntryChooseAssetController.Create(this);
        }

        private ChooseAssetComponent Component => FindViewById<ChooseAssetComponent>(Resource.Id.choose_asset);

        public IChooseAssetComponentAdapter ChooseAssetComponent => Component;

        public string WarningMessage
        {
            get => Component.WarningMessage;
            set => Component.WarningMessage = value;
        }
    }
}
