/*
 * Runs the home screen's side drawer. It resolves its services from the IoC container, binds the
 * adapter's callbacks to its own handlers and fills the drawer's labels and visibility flags from
 * the authentication session, preferences, device config and database state. UpdateView is the
 * central refresh. It runs on initialization, when the drawer opens, on explicit refresh, when the
 * parent finishes a sync and after a drawer sync request, and it ends by reapplying the flags that
 * depend on the network. Log out checks pending work for the current user and server, picks an
 * online or offline confirmation flow, and then ends navigation, may perform single sign-out and
 * clears the tracked username.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class HomeDrawerController : BaseController<IHomeDrawerAdapter, HomeDrawerController>
    {
        private readonly INavigationProvider navigationProvider;
        private readonly ActionCache actionCache;
        private readonly DeferredActionCache deferredActionCache;
        private readonly IPreferencesManager preferencesManager;
        private readonly LocationRepository locationRepository;

        /// <summary>
        /// Because GetMobileActionPages is passed as a method group, LookupRepository is resolved
        /// when this field initializer runs. The page list itself is fetched only the first time
        /// CanPrintLabels reads Value, and that list is then reused for the controller's lifetime.
        /// </summary>
        private readonly Lazy<System.Collections.Generic.List<MobileActionPage>> actionPages = new
            Lazy<System.Collections.Generic.List<MobileActionPage>>(IoC.Resolve<LookupRepository>().GetMobileActionPages);

        private readonly IHomeAdapter parent;
        private readonly IDatabaseManager databaseManager;
        private readonly IEventTracker eventTracker;
        private readonly DeviceConfig deviceConfig;
        private readonly ICapabilities capabilities;

        public HomeDrawerController(IHomeDrawerAdapter adapter, IHomeAdapter parent) : base(adapter)
        {
            this.parent = parent;
            this.navigationProvider = IoC.Resolve<INavigationProvider>();
            this.actionCache = IoC.Resolve<ActionCache>();
            this.deferredActionCache = IoC.Resolve<DeferredActionCache>();
            this.preferencesManager = IoC.Resolve<IPreferencesManager>();
            this.locationRepository = IoC.Resolve<LocationRepository>();
            this.databaseManager = IoC.Resolve<IDatabaseManager>();
            this.eventTracker = IoC.Resolve<IEventTracker>();
            this.capabilities = IoC.Resolve<ICapabilities>();
            // Current is read once here, so every later check in this controller uses this same
            // config object. It may be null, and the checks below treat null as no support for the
            // feature.
            this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        /// <summary>
        /// The instance is created through reflection with the adapter and parent as constructor
        /// arguments and is not returned to the caller.
        /// </summary>
        public static void Create(IHomeDrawerAdapter adapter, IHomeAdapter parent)
        {
            Activator.CreateInstance(typeof(HomeDrawerController), adapter, parent);
        }

        protected override async Task InitializeAsync()
        {
            // Base initialization completes first. The callbacks are then bound and the drawer is
            // populated once.
            await base.InitializeAsync();

            this.WireActions();
            this.UpdateView();
        }

        private bool HasDatabasesInstalled()
        {
            return this.databaseManager.DatabasesInstalled;
        }

        private void WireActions()
        {
            this.Adapter.OpenUserSettings = this.OpenUserSettings;
            this.Adapter.OpenAppSettings = this.OpenAppSettings;
            this.Adapter.OpenReceiptPrinterSettings = this.OpenReceiptPrinterSettings;
            this.Adapter.OpenLabelPrinterSettings = this.OpenLabelPrinterSettings;
            this.Adapter.LogOut = this.LogOut;
            this.Adapter.SyncFromDrawer = this.Sync;
            this.Adapter.OpenUnsynced = this.OpenUnsynced;
            this.Adapter.DrawerOpened = this.OpenDrawer;
            this.Adapter.RefreshDrawer = this.UpdateView;

            // This is a plain assignment, so it replaces any OnSync handler already set on the
            // parent rather than adding to it.
            this.parent.OnSync = this.OnParentSync;
        }

        /// <summary>
        /// For when a background sync has completed...we just need to update...the home view
        /// will have taken care of syncing.
        /// </summary>
        private void OnParentSync()
        {
            this.UpdateView();
        }

        /// <summary>
        /// Two guards run in order: offline, then a sync already running. Each shows an error and
        /// leaves the drawer open. Only when both pass does the drawer close, the event get tracked
        /// and the parent get asked to sync, and then the view is refreshed.
        /// </summary>
        private async Task Sync()
        {
            if (this.IsOffline())
            {
                await this.Adapter.ShowErrorMessageAsync(LocalizableStrings.NetworkOffline, LocalizableStrings.NetworkErrorTitle);
            }
            else if (ActionManager.IsSyncRunning())
            {
                await this.Adapter.ShowErrorMessageAsync(LocalizableStrings.BackgroundPushInProgressMessage, LocalizableStrings.TryAgainSoonTitle);
            }
            else
            {
                this.Adapter.CloseDrawer();
                this.eventTracker.TrackEvent("Sync from Drawer");
                this.parent.RequestSync();
                UpdateView();
            }
        }

        private void OpenDrawer()
        {
            this.UpdateView();
            this.eventTracker.TrackEvent("Opened Drawer");
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            this.UpdateView();
        }

        protected override async Task OnNetworkConnected()
        {
            await base.OnNetworkConnected();
            this.NetworkStatusChanged();
        }

        protected override async Task OnNetworkDisconnected()
        {
            await base.OnNetworkDisconnected();
            this.NetworkStatusChanged();
        }

        /// <summary>
        /// Sync and user settings are enabled only while online. UpdateView calls this at its end,
        /// so every refresh reapplies both flags.
        /// </summary>
        private void NetworkStatusChanged()
        {
            var isOnline = this.IsOnline();

            this.Adapter.SyncEnabledDrawer = isOnline;
            this.Adapter.UserSettingsEnabled = isOnline;
        }

        private void UpdateView()
        {
            // Every later step reads fields from the session, so the view is left unchanged when
            // there is no session.
            if (this.preferencesManager.AuthenticationSession == null)
            {
                return;
            }

            if (this.CanSetWorkingLocation())
            {
                // When the lookup finds no location, the text becomes NotSet but the entry is
                // hidden anyway, so NotSet is not displayed for this field.
                var workingLocation = this.locationRepository
                    .GetLocation(this.preferencesManager.AuthenticationSession.DefaultLocationTId);

                this.Adapter.WorkingLocation = workingLocation?.Name ?? LocalizableStrings.NotSet;
                this.Adapter.WorkingLocationVisible = workingLocation != null;
            }
            else
            {
                this.Adapter.WorkingLocationVisible = false;
            }

            // Falls back to the session's Truck when InventoryLocation is null, and shows NotSet
            // if both are null. Unlike the working location, this entry is always visible.
            var inventoryLocation = this.preferencesManager
                .AuthenticationSession.InventoryLocation ??
                                    this.preferencesManager.AuthenticationSession.Truck;

            this.Adapter.InventoryLocation = inventoryLocation?.Name ?? LocalizableStrings.NotSet;
            this.Adapter.InventoryLocationVisible = true;

            if (this.CanSetRoute())
            {
                this.SetRouteDisplay();
                this.Adapter.RouteVisible = true;
            }
            else
            {
                this.Adapter.RouteVisible = false;
            }

            // The label is only updated when the databases are installed. Otherwise it keeps
            // whatever value it had before.
            if (this.databaseManager.DatabasesInstalled)
            {
                var delivery = this.deviceConfig?.IsPaperlessDeliveryFeatureEnabled ?? false;
                this.Adapter.InventoryLocationLabel = delivery ? LocalizableStrings.DrawerDeliverFrom : LocalizableStrings.DrawerTruck;
            }

            this.Adapter.User = "{0} {1}".FormatUsing(this.preferencesManager.AuthenticationSession.FirstName, this.preferencesManager.AuthenticationSession.LastName);
            // Shows the later of the live and reference sync times. For example, a live sync at
            // 10:05 and a reference sync at 09:30 give 10:05, which is then formatted as relative
            // time.
            this.Adapter.LastSynced = (this.preferencesManager.LastLiveDbSync > this.preferencesManager.LastReferenceDbSync ?
                this.preferencesManager.LastLiveDbSync : this.preferencesManager.LastReferenceDbSync).ToRelativeTime();

            if (this.HasDatabasesInstalled())
            {
                // These counts cover all users on the device, not only the signed-in one. For
                // example, 2 unpushed and 1 deferred give an UnsyncedCount of "3" that is shown,
                // plus the singular unsigned-delivery message. With 0 deferred the message is
                // reset to default.
                var unpushedCount = ActionManager.UnpushedActionCountForAllUsers;
                var deferredCount = ActionManager.DeferredActionCountForAllUsers;
                var unsyncedCount = unpushedCount + deferredCount;

                this.Adapter.UnsyncedCount = unsyncedCount.ToCultureString();
                this.Adapter.UnsyncedVisible = unsyncedCount > 0;

                if (deferredCount > 0)
                {
                    this.Adapter.UnsignedDeliveriesMessage = deferredCount == 1 ?
                        LocalizableStrings.SingularUnsignedDeliveryMessage :
                        LocalizableStrings.MultipleUnsignedDeliveriesMessageX0.FormatUsing(deferredCount.ToCultureString());
                }
                else
                {
                    this.Adapter.UnsignedDeliveriesMessage = default;
                }

                // Printer entries are only offered when the databases are installed. The else
                // branch hides them together with the unsynced entry.
                this.Adapter.ReceiptPrinterSettingsVisible = this.CanPrintReceipts();
                this.Adapter.LabelPrinterSettingsVisible = this.CanPrintLabels();
            }
            else
            {
                this.Adapter.UnsyncedVisible = false;
                this.Adapter.ReceiptPrinterSettingsVisible = false;
                this.Adapter.LabelPrinterSettingsVisible = false;
            }


            this.NetworkStatusChanged();
        }

        /// <summary>
        /// When a route exists and the working location is found but differs from the route's
        /// branch, the branch's MId is appended in parentheses after the route name. In every other
        /// case, including a missing working location, only the route name is shown, or NotSet when
        /// there is no route.
        /// </summary>
        private void SetRouteDisplay()
        {
            var workingLocation = this.locationRepository.GetLocation(preferencesManager.AuthenticationSession.DefaultLocationTId);
            var route = this.preferencesManager.AuthenticationSession.DeliveryRoute;

            if (route != null && workingLocation != null && workingLocation.TId != route.BranchLocationId)
            {
                var branch = this.locationRepository.GetLocation(route.BranchLocationId);

                this.Adapter.Route = "{0} ({1})".FormatUsing(route.Name, branch?.MId);
            }
            else
            {
                this.Adapter.Route = route?.Name ?? LocalizableStrings.NotSet;
            }
        }

        /// <summary>
        /// Requires installed databases, a user type of ClientUser or LocationRestrictedClientUser,
        /// and a default location id in the session. All three must hold.
        /// </summary>
        private bool CanSetWorkingLocation()
        {
            return this.HasDatabasesInstalled() &&
                   (this.preferencesManager.AuthenticationSession.UserType ==
                   UserType.ClientUser ||
                   this.preferencesManager.AuthenticationSession.UserType ==
                   UserType.LocationRestrictedClientUser) &&
                   this.preferencesManager.AuthenticationSession.DefaultLocationTId.HasValue;
        }

        /// <summary>
        /// Routes are shown only when the paperless delivery feature is enabled. A missing device
        /// config or uninstalled databases turn this off before the flag is read.
        /// </summary>
        private bool CanSetRoute()
        {
            if (this.deviceConfig == null || !this.HasDatabasesInstalled())
            {
                return false;
            }

            return this.deviceConfig.IsPaperlessDeliveryFeatureEnabled;
        }

        private bool CanPrintReceipts()
        {
            // A missing device config counts as no receipt support, so the entry stays hidden even
            // when the platform can print.
            var deviceSupportsReceipts = this.deviceConfig?.SupportsReceiptPrinting ?? false;

            return this.capabilities.CanPrint && deviceSupportsReceipts;
        }
        
        private bool CanPrintLabels()
        {
            var supportedActionPages = new[] { 10003, 10004 };

            // Checks the platform print capability first. Because && short-circuits, the lazy
            // action-page lookup only runs on devices that can print, and the action pages are
            // then checked with IncludesAny against the two page ids listed above.
            return this.capabilities.CanPrint && this.actionPages.Value.IncludesAny(supportedActionPages);
        }

        /// <summary>
        /// Turns any resolution exception into a null return instead of throwing.
        /// </summary>
        private IDeviceConfigManager GetDeviceConfigManager()
        {
            try
            {
                return IoC.Resolve<IDeviceConfigManager>();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Each settings opener closes the drawer first and then shows its modal over the parent
        /// home view.
        /// </summary>
        private async Task OpenUserSettings()
        {
            this.Adapter.CloseDrawer();
            await this.navigationProvider.ShowModalAsync(this.parent, MobileViews.UserSettings);
        }

        private async Task OpenAppSettings()
        {
            this.Adapter.CloseDrawer();
            await this.navigationProvider.ShowModalAsync(this.parent, MobileViews.AppSettings);
        }

        private async Task OpenReceiptPrinterSettings()
        {
            this.Adapter.CloseDrawer();
            await this.navigationProvider.ShowModalAsync(this.parent, MobileViews.ConfigureReceiptPrinter);
        }

        private async Task OpenLabelPrinterSettings()
        {
            this.Adapter.CloseDrawer();
            await this.navigationProvider.ShowModalAsync(this.parent, MobileViews.ConfigureLabelPrinter);
        }

        private async Task OpenUnsynced()
        {
            this.Adapter.CloseDrawer();
            await this.navigationProvider.ShowModalAsync(this.parent, MobileViews.UnsyncedRecords);
        }

        private async Task LogOut()
        {
            // Logging out is refused while a sync runs. This check comes before the drawer closes,
            // so the error appears with the drawer still open.
            if (ActionManager.IsSyncRunning())
            {
                await this.Adapter.ShowErrorMessageAsync(LocalizableStrings.CantLogoutSyncMessage, LocalizableStrings.CantLogoutTitle);
                return;
            }

            this.Adapter.CloseDrawer();

            // Pending work only counts when the action matches both the signed-in user id and the
            // current server base URL. Actions from other users or servers are ignored, and
            // invalid items in the action cache also count.
            var hasUnsyncedActions = this.actionCache.Any(a =>
                   a.UserId == this.preferencesManager.AuthenticationSession.UserId &&
                   a.ServerConfig.BaseUrl == this.preferencesManager.ServerConfig.BaseUrl)
                                     || this.actionCache.HasInvalidItems();

            // Deferred work uses the same user and server match against the deferred cache. It is
            // also true when the action cache reports invalid items.
            var hasDeferredActions = this.deferredActionCache.Any(a =>
                   a.UserId == this.preferencesManager.AuthenticationSession.UserId &&
                   a.ServerConfig.BaseUrl == this.preferencesManager.ServerConfig.BaseUrl)
                                     || this.actionCache.HasInvalidItems();

            if (this.IsOffline())
            {
                await this.LogOutOffline(hasUnsyncedActions, hasDeferredActions);
            }
            else
            {
                await this.LogOutOnline(hasUnsyncedActions, hasDeferredActions);
            }
        }

        /// <summary>
        /// The first confirmation always appears, and declining it ends the flow. With no pending
        /// work, confirming logs out at once. With pending work, the ActionSync modal runs. After a
        /// successful sync, the user is logged out directly when there are no deferred actions, or
        /// asked again about unsigned deliveries when there are. A null or failed result asks again
        /// with a warning that unsynced actions remain.
        /// </summary>
        private async Task LogOutOnline(bool hasUnsyncedActions, bool hasDeferredActions)
        {
            if (!await this.Adapter.ConfirmAsync(LocalizableStrings.ConfirmLogoutTitle, LocalizableStrings.ConfirmLogoutMessage, LocalizableStrings.Logout, LocalizableStrings.DontLogout))
            {
                return;
            }

            if (hasUnsyncedActions || hasDeferredActions)
            {
                var syncResult = await this.navigationProvider.ShowModalAsync<ActionManager.SyncResult>
                    (this.Adapter, MobileViews.ActionSync);

                if (syncResult != null && syncResult.Success == true)
                {
                    if (!hasDeferredActions)
                    {
                        await this.LogOutUser();

                        return;
                    }

                    if (await this.Adapter.ConfirmAsync(LocalizableStrings.ConfirmLogoutTitle,
                        LocalizableStrings.UnsignedDeliveriesOnDeviceMessage,
                        LocalizableStrings.Logout,
                        LocalizableStrings.DontLogout))
                    {
                        await this.LogOutUser();
                    }
                }
                else
                {
                    if (await this.Adapter.ConfirmAsync(LocalizableStrings.ConfirmLogoutTitle,
                        LocalizableStrings.ConfirmLogoutWithUnsyncedActionsMessage,
                        LocalizableStrings.Logout,
                        LocalizableStrings.DontLogout))
                    {
                        await this.LogOutUser();
                    }
                }
            }
            else
            {
                await this.LogOutUser();
            }
        }

        /// <summary>
        /// No sync is attempted while offline. Exactly one confirmation is shown, and its wording
        /// depends on whether any pending work exists.
        /// </summary>
        private async Task LogOutOffline(bool hasUnsyncedActions, bool hasDeferredActions)
        {
            if (hasUnsyncedActions || hasDeferredActions)
            {
                if (await this.Adapter.ConfirmAsync(LocalizableStrings.ConfirmLogoutTitle,
                    LocalizableStrings.ConfirmLogoutOfflineWithUnsyncedActionsMessage,
                    LocalizableStrings.Logout,
                    LocalizableStrings.DontLogout))
                {
                    await this.LogOutUser();
                }
            }
            else if (await this.Adapter.ConfirmAsync(LocalizableStrings.ConfirmLogoutTitle,
                LocalizableStrings.ConfirmLogoutOffline,
                LocalizableStrings.Logout,
                LocalizableStrings.DontLogout))
            {
                await this.LogOutUser();
            }
        }

        private async Task LogOutUser()
        {
            // Both values are read before navigation logout runs, so single sign-out uses the
            // session that is being ended.
            var postLogOutRedirectUri = this.preferencesManager.AuthenticationSession?.PostLogoutRedirectUri;
            var sessionId = this.preferencesManager.AuthenticationSession?.SessionId;

            this.eventTracker.TrackEvent("Logged out");

            this.Adapter.CloseDrawer();

            await this.navigationProvider.Logout();

            // Single sign-out runs only when a session id is present and the platform supports it.
            // It runs under a progress indicator with a 30-second cancellation. An exception shows
            // an error and skips the result check. A result other than Success only logs a
            // warning.
            if (sessionId.HasValue() && this.capabilities.CanUseSingleSignOut)
            {
                await this.Adapter.ShowProgressIndicatorFor(async () =>
                {
                    var cancellationTokenSource = new System.Threading.CancellationTokenSource();
                    cancellationTokenSource.CancelAfter(TimeSpan.FromSeconds(30));

                    IdentityModel.OidcClient.Browser.BrowserResultType result = default;

                    try
                    {
                        result = await IoC.Resolve<Core.Services.IAuthClient>().LogoutAsync(postLogOutRedirectUri,
                            cancellationTokenSource.Token, sessionId);
                    }
                    catch (Exception)
                    {
                        await this.Adapter.ShowErrorMessageAsync(LocalizableStrings.ApiLoginErrorMessage,
                            LocalizableStrings.ApiLoginErrorTitle);

                        return;
                    }

                    if (result != IdentityModel.OidcClient.Browser.BrowserResultType.Success)
                    {
                        IoC.Resolve<ILogger>().Warn("OAuth Logout Unsuccessful.");
                    }
                }, null, null, LocalizableStrings.LoggingYouOut_Title, LocalizableStrings.LoggingYouOut_Message);
            }

            // The return inside the lambda above only exits the lambda, so the username is cleared
            // on every path through this method, including a failed single sign-out.
            IoC.Resolve<IEventTracker>().SetUsername(null);
        }
    }
}
