using Android.App;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The drawer's truck choice: the truck becomes the session's inventory location.
    /// </summary>
    [Activity]
    public class DrawerSelectTruckActivity : BaseDrawerLocationActivity, IDrawerSelectTruckAdapter
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            DrawerSelectTruckController.Create(this);
        }

        public bool TruckSelectionEnabled
        {
            set => SelectionEnabled = value;
        }
    }
}
