using Android.App;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The drawer's working location choice; a new working location brings a sync.
    /// </summary>
    [Activity]
    public class SetWorkingLocationActivity : BaseDrawerLocationActivity, ISetWorkingLocationAdapter
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetWorkingLocationController.Create(this);
        }

        public bool LocationSelectionEnabled
        {
            set => SelectionEnabled = value;
        }
    }
}
