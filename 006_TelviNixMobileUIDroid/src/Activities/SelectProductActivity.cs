/*
 * Product selection screen whose behaviour comes from SelectProductController.
 */
using Android.App;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
	[Activity]
	public class SelectProductActivity : BaseSelectProductActivity
	{
		protected override void OnCreate(Android.OS.Bundle bundle)
		{
			base.OnCreate(bundle);
			// The controller is created after the base product-selection setup.
			SelectProductController.Create(this);
		}
	}
}
