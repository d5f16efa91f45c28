/*
 * Line item selection screen that acts as the ISelectNotScannedLineItemAdapter for its controller.
 */
using Android.App;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
	[Activity]
	public class SelectNotScannedLineItemActivity : BaseSelectLineItemActivity, ISelectNotScannedLineItemAdapter
	{
		protected override void OnCreate(Android.OS.Bundle bundle)
		{
			base.OnCreate(bundle);
			// The activity passes itself to the controller only once base setup is complete.
			SelectNotScannedLineItemController.Create(this);
		}
	}
}
