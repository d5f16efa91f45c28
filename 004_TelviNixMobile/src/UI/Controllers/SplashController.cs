/*
 * Chooses the first screen at app start. It initializes event tracking, applies the device's ANR
 * logging setting and stores a new application instance id if none exists yet. Home is reached
 * only with a valid authentication session, a set install flag and databases installed with the
 * current app version. Otherwise the user goes to Login, and a valid session is logged out first.
 */
using System;
using System.Threading.Tasks;
using static TelviNix.Mobile.Extensions.StringExtensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SplashController : BaseController<ISplashAdapter, SplashController>
    {
        private readonly INavigationProvider navigationProvider;
        private readonly IPreferencesManager preferenceManager;
        private readonly Infrastructure.SessionManager sessionManager;

        protected override bool IsSplashController => true;

        public SplashController(ISplashAdapter adapter) : base(adapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            preferenceManager = IoC.Resolve<IPreferencesManager>();
            sessionManager = IoC.Resolve<Infrastructure.SessionManager>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            IoC.Resolve<IEventTracker>().Initialize();

            HandleANRLogging();

            // The id is generated only on the first launch without a stored value, so later
            // launches keep the same id.
            if (preferenceManager.ApplicationInstanceId.DoesNotHaveValue())
                await preferenceManager.SetApplicationInstanceIdAsync(Guid.NewGuid().ToString());

            // A null or invalid session goes straight to Login with no logout call.
            if (AuthenticationSession != null && AuthenticationSession.IsValid)
            {
                // A valid session without an install flag is not trusted, so it is ended before
                // showing Login.
                if (preferenceManager.InstallFlag.DoesNotHaveValue())
                {
                    await sessionManager.Logout();
                    navigationProvider.GoTo(Adapter, MobileViews.Login);
                }
                else if (IoC.Resolve<IDatabaseManager>().DatabasesWereInstalledWithDifferentAppVersion())
                {
                    await IoC.Resolve<Infrastructure.SessionManager>().Logout();
                    // The option lets the login screen know the logout was caused by a database
                    // version mismatch.
                    navigationProvider.GoTo(Adapter, MobileViews.Login, new LoginOptions { DatabasesWereInstalledWithDifferentAppVersion = true });
                }
                else
                {
                    navigationProvider.GoTo(Adapter, MobileViews.Home);
                }
            }
            else
            {
                navigationProvider.GoTo(Adapter, MobileViews.Login);
            }
        }
        /// <summary>
        /// Any exception is swallowed so that a configuration problem cannot block startup
        /// navigation. A null config leaves ANR logging as it was.
        /// </summary>
        private void HandleANRLogging()
        {
            try
            {
                var config = IoC.Resolve<Infrastructure.IDeviceConfigManager>().Current;
                if (config == null)
                    return;

                if (config.EnableANRLogging)
                {
                    Adapter.StartANRLogging();
                }
                else
                {
                    Adapter.StopANRLogging();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
