using Android.App;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    [Activity]
    public class SelectLineItemActivity : BaseSelectLineItemActivity, ISelectLineItemAdapter
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SelectLineItemController.Create(this);
        }

        public void SetNextButtonLabelToDone() => NextLabel = LocalizableStrings.MenuDone;
    }
}
