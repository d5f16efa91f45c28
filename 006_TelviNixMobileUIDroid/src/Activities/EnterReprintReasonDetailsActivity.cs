/*
 * Screen for entering reprint reason details, built on the shared text-entry activity and handing
 * itself to its controller as the adapter.
 */
using Android.App;
using Android.OS;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Activities;

namespace TelviNix.Mobile.UI.Droid.Activities;

[Activity]
public class EnterReprintReasonDetailsActivity : BaseSecondaryEnterTextActivity, IEnterReprintReasonDetailsAdapter
{
    protected override void OnCreate(Bundle bundle)
    {
        base.OnCreate(bundle);

        TextLabel = LocalizableStrings.LabelReprintReasonDetails;
        // Created only after base setup and after the label has been assigned.
        EnterReprintReasonDetailsController.Create(this);
    }
}
