using Android.App;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    [Activity]
    public class SelectProductForLoadActivity : BaseSelectProductActivity, ISelectProductForLoadAdapter
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SelectProductForLoadController.Create(this);
        }
    }
}
