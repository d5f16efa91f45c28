using Android.OS;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// An action screen that reviews one asset's identifiers before it is saved. Subclasses name their
    /// layout and the ids of its warning text and identifiers component.
    /// </summary>
    public abstract class BaseReviewAssetDetailsActivity<TAdapter, TController> : BaseActionActivity, IBaseAssetDetailsReviewAdapter
        where TAdapter : class, IAdapter
        where TController : BaseController<TAdapter, TController>
    {
        protected abstract int ContentViewId { get; }

        protected abstract int WarningMessageViewId { get; }

        protected abstract int ReviewAssetIdentifiersComponentId { get; }

        /// <summary>
        /// Sets the layout's fixed texts.
        /// </summary>
        protected virtual void Localize()
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ContentViewId);
            SetupActionBar(true);
            Localize();
            BaseController<TAdapter, TController>.Create(this as TAdapter);
        }

        public IReviewAssetIdentifiersComponentAdapter ReviewAssetIdentifiersComponent =>
            FindViewById<ReviewAssetIdentifiersComponent>(ReviewAssetIdentifiersComponentId);

        public string WarningMessage
        {
            get => FindViewById<TextView>(WarningMessageViewId).Text;
            set => RunOnUiThread(() => FindViewById<TextView>(WarningMessageViewId).SetTextAndVisibility(value));
        }
    }
}
