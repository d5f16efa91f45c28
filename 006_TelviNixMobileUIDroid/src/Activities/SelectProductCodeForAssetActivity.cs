/*
 * Item picker for ProductCode values, with all of its behaviour inherited from
 * SelectItemActivity<ProductCode>.
 */
using Android.App;
using Android.Views;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;
using TelviNix.Mobile.UI.Droid;
using System.Linq.Expressions;
using TelviNix.Mobile.Models;
using AndroidX.RecyclerView.Widget;
using TelviNix.Mobile.UI.Droid.Activities;
using Android.Graphics;
using Android.Widget;

namespace TelviNix.Mobile.UI.Droid.Activities
{
	/// <summary>
	/// The Activity attribute with default options registers the screen with Android so it can be
	/// started like the other pickers.
	/// </summary>
	[Activity]
	public class SelectProductCodeForAssetActivity : SelectItemActivity<ProductCode>
	{
	}
}
