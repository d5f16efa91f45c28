using Android.App;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The assets reserved for the chosen order (EnterAssets of ReserveAssets): the entered assets, with
    /// Save and next, which saves and starts the next reservation on the same location and trip.
    /// </summary>
    [Activity]
    public class ReserveEnterAssetsActivity : EnterAssetsActivity, IReserveEnterAssetsAdapter
    {
        protected override void CreateController() => ReserveEnterAssetsController.Create(this);

        /// <summary>
        /// Save and next is offered from the options menu.
        /// </summary>
        public Func<Task> SaveAndNext
        {
            set => SetMenuItem(SaveAndNextTitle, value);
        }

        private string SaveAndNextTitle => Resources.GetString(Resource.String.save_and_next);
    }
}
