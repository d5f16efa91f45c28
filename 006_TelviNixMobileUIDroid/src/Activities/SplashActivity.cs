using Android.App;
using Android.OS;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The launcher screen; its controller decides whether the user goes to login or home.
    /// </summary>
    [Activity(MainLauncher = true)]
    public class SplashActivity : BaseActivity, ISplashAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.splash);
            SplashController.Create(this);
        }
    }
}
