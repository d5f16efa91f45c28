/*
 * Searchable list screen for choosing an owning holder, with its behaviour supplied by
 * SelectOwnedByHolderController through the ISelectOwnedByHolderAdapter interface.
 */
using Android.App;
using Android.Views;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;
using TelviNix.Mobile.UI.Droid;
using TelviNix.Mobile.UI.Droid.Activities;

namespace TelviNix.Mobile.UI.Droid.Activities
{
	/// <summary>
	/// StateHidden keeps the soft keyboard closed when the screen opens, even though it contains a
	/// search field.
	/// </summary>
	[Activity(WindowSoftInputMode = SoftInput.StateHidden)]
	public class SelectOwnedByHolderActivity : BaseSearchableListActivity, ISelectOwnedByHolderAdapter
	{
		protected override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.activity_selectownedbyholder);

			// Must follow SetContentView, or the controller cannot reach searchableListComponent
			// through the property below.
			SelectOwnedByHolderController.Create(this);
		}

		/// <summary>
		/// Runs FindViewById on every read instead of caching the result.
		/// </summary>
		public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.searchableListComponent);
	}
}
