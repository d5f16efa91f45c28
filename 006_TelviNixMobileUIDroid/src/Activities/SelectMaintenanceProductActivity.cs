/*
 * Product selection screen that gets its behaviour from SelectMaintenanceProductController.
 */
using Android.App;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
	[Activity]
	public class SelectMaintenanceProductActivity : BaseSelectProductActivity
	{
		protected override void OnCreate(Android.OS.Bundle bundle)
		{
			base.OnCreate(bundle);
			// Attached only after base.OnCreate has run the base activity's setup.
			SelectMaintenanceProductController.Create(this);
		}
	}
}
