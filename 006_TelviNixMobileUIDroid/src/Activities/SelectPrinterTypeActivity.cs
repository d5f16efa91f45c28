/*
 * Generic item picker used for SelectablePrinterLanguage values, with no behaviour of its own.
 */
using Android.App;

namespace TelviNix.Mobile.UI.Droid.Activities
{
	[Activity]
	public class SelectPrinterTypeActivity : SelectItemActivity<Models.SelectablePrinterLanguage>
	{
	}
}
