using Android.OS;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A secondary workflow screen that picks a product, optionally with its owner flag.
    /// </summary>
    public abstract class BaseSelectProductActivity : BaseSecondaryWorkflowActivity, ISelectProductAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_product);
        }

        public ISelectOwnerFlagAndProductComponentAdapter SelectOwnerFlagAndProductComponent =>
            FindViewById<SelectOwnerFlagAndProductComponent>(Resource.Id.selectOwnerFlagAndProductComponent);
    }
}
