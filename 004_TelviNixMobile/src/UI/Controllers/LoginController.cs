/*
 * Drives the login screen. It looks up whether the typed username uses single sign-on, then either
 * opens a password-entry modal or runs an external OAuth login for the chosen connection and
 * trades its tokens for an app token. FinishLogin ends both paths: it stores an
 * AuthenticationSession in preferencesManager, loads the current user, turns away super users and
 * navigates home. A pending logout token, with a count of failed send attempts, is kept in
 * preferencesManager and retried through ExpireToken on refresh and before each login. Failed
 * service calls are retried with growing delays and finally reported through the adapter.
 */
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using ServiceStack;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    public class LoginController : BaseController<ILoginAdapter, LoginController>
    {
        private readonly IPreferencesManager preferencesManager;
        private readonly INavigationProvider navigationProvider;
        private readonly IEventTracker eventTracker;
        private readonly ICapabilities capabilities;
        private readonly TokensService tokensService;
        /// <summary>
        /// Set only by the constructor from LoginOptions, and shown once by InitializeAsync. It
        /// stays null when options is null or none of the checked flags is set.
        /// </summary>
        private readonly string logoutMessage;
        private readonly string logoutTitle;
        private readonly AppData appData;
        private readonly SessionManager sessionManager;

        /// <summary>
        /// Dependencies come from the IoC container, not from parameters, so they must be
        /// registered before the controller is built.
        /// </summary>
        public LoginController(ILoginAdapter adapter, LoginOptions options)
            : base(adapter)
        {
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            navigationProvider = IoC.Resolve<INavigationProvider>();
            eventTracker = IoC.Resolve<IEventTracker>();
            capabilities = IoC.Resolve<ICapabilities>();
            tokensService = IoC.Resolve<TokensService>();
            appData = IoC.Resolve<AppData>();
            sessionManager = IoC.Resolve<SessionManager>();
            if (options != null)
            {
                // Expiry and lockout share one message. The database-version case is checked only
                // when neither of them is set.
                if (options.UserExpired || options.UserLockedOut)
                {
                    logoutMessage = LocalizableStrings.LoginExpiredMessage;
                    logoutTitle = LocalizableStrings.LoginExpiredTitle;
                }
                else if (options.DatabasesWereInstalledWithDifferentAppVersion)
                {
                    logoutMessage = LocalizableStrings.LoginRequired;
                    logoutTitle = LocalizableStrings.LoginRequiredTitle;
                }
            }
        }

        /// <summary>
        /// Builds the controller without returning it to the caller.
        /// </summary>
        public static void Create(ILoginAdapter adapter, LoginOptions options)
        {
            new LoginController(adapter, options);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            // LoginActivate and Login both run the same Login method. CanLogin starts from
            // whatever username the adapter already holds.
            Adapter.LoginActivate = Login;
            Adapter.CanLogin = LoginInformationValid();
            Adapter.UsernameTextChanged = LoginInformationChanged;
            Adapter.Login = Login;
            Adapter.OpenSettings = OpenSettings;
            Adapter.OpenForgotPassword = OpenForgotPassword;
            SetEnvironmentInfo();
            // The message is shown only after the callbacks and environment info are set, so the
            // screen is fully wired when the dialog appears.
            if (logoutMessage.HasValue())
                await Adapter.ShowErrorMessageAsync(logoutMessage, logoutTitle);
        }

        /// <summary>
        /// Builds the password-reset address from the currently configured Hostname, so a host
        /// change in settings takes effect the next time this is opened.
        /// </summary>
        private void OpenForgotPassword() =>
            navigationProvider.OpenHyperlink(Adapter, "https://" + preferencesManager.Hostname + "/pwd.aspx");

        private void SetEnvironmentInfo()
        {
            Adapter.EnvironmentInfo = LocalizableStrings.EnvironmentMessageX0.FormatUsing(preferencesManager.EnvironmentDisplay);
            Adapter.DisplayEnvironmentAsNonProduction = !preferencesManager.IsProductionHost;
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            // Reads and clears the "isLoggingIn" flag in one step. The progress indicator is
            // dismissed only when that flag was not set.
            if (!appData.GetAndRemove<bool>("isLoggingIn"))
                Adapter.DismissProgressIndicator();
            SetEnvironmentInfo();
            // A stored logout token is sent only when online. This call respects the three-attempt
            // limit, unlike the calls made from the login paths.
            if (!preferencesManager.CurrentLogoutToken.HasValue() || !IsOnline())
                return;
            await Adapter.ShowProgressIndicatorFor(async () => await ExpireToken(false), message: LocalizableStrings.ClearLogoutTokenProgressIndicatorMessage);
        }

        /// <summary>
        /// Sends the pending logout token and tracks failures in SendLogoutTokenAttempts. On
        /// success the counter and token are cleared. On failure the counter rises and the token is
        /// kept until the counter passes 3, when both are cleared. Example: at 3 attempts a refresh
        /// call returns at once, but a login call (ignoreSendAttemptLimit true) tries again; if
        /// that fails the counter becomes 4, which exceeds 3, so the token is dropped and the
        /// counter reset.
        /// </summary>
        private async Task ExpireToken(bool ignoreSendAttemptLimit)
        {
            if (!preferencesManager.CurrentLogoutToken.HasValue())
                return;
            if (!ignoreSendAttemptLimit && preferencesManager.SendLogoutTokenAttempts >= 3)
                return;
            if (await tokensService.ExpireToken(preferencesManager.CurrentLogoutToken))
            {
                await preferencesManager.SetSendLogoutTokenAttemptsAsync(0);
                await preferencesManager.SetCurrentLogoutTokenAsync(null);
            }
            else
            {
                await preferencesManager.SetSendLogoutTokenAttemptsAsync(preferencesManager.SendLogoutTokenAttempts + 1);
                // Reads the value just saved, so this compares the incremented count.
                if (preferencesManager.SendLogoutTokenAttempts <= 3)
                    return;
                await preferencesManager.SetSendLogoutTokenAttemptsAsync(0);
                await preferencesManager.SetCurrentLogoutTokenAsync(null);
            }
        }

        private async Task OpenSettings() =>
            await navigationProvider.ShowModalAsync(Adapter, MobileViews.AppSettings, null, null, false);

        private void LoginInformationChanged() => Adapter.CanLogin = LoginInformationValid();

        private bool LoginInformationValid() => Adapter.Username.HasValue();

        private async Task Login()
        {
            // Each failed lookup waits 250 * 2^retryCount ms, that is 250, 500 and then 1000 ms.
            // After the fourth failed attempt the loop reports an error instead of waiting.
            int retryCount = 0;
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                while (true)
                {
                    // Disables the login button for every attempt. Each exit path below sets
                    // CanLogin again.
                    Adapter.CanLogin = false;
                    ApiResponse<SingleSignOnDetailsResponse> response = await IoC.Resolve<TokensService>().GetSingleSignOnDetails(Adapter.Username);
                    if (!response.IsInvalid)
                    {
                        SingleSignOnDetailsResponse singleSignOnDetails = response.Data;
                        // Without single sign-on, any pending logout token is sent first, ignoring
                        // the attempt limit. The password modal then returns an
                        // AuthenticationResponse, or null if nothing was entered.
                        if (!singleSignOnDetails.SingleSignOnEnabled)
                        {
                            await this.ExpireToken(true);
                            AuthenticationResponse result = await this.navigationProvider.ShowModalAsync<AuthenticationResponse>(this.Adapter, MobileViews.PasswordEntry, (IControllerOptions)new PasswordEntryOptions()
                            {
                                Username = this.Adapter.Username
                            }, null, false);
                            this.Adapter.CanLogin = this.LoginInformationValid();
                            if (result != null)
                                await this.FinishLogin(result, singleSignOnDetails.SingleSignOnEnabled, "", true);
                        }
                        else
                        {
                            var users = singleSignOnDetails.UserSingleSignOnDetailList;
                            string connection;
                            // With more than one connection the user picks one in the DomainEntry
                            // modal. A null result means no choice was made and no login is
                            // started.
                            if (users.Count > 1)
                            {
                                connection = await this.navigationProvider.ShowModalAsync<string>(this.Adapter, MobileViews.DomainEntry, (IControllerOptions)new DomainEntryOptions()
                                {
                                    UserSingleSignOnDetailsList = users
                                }, null, false);
                                this.Adapter.CanLogin = this.LoginInformationValid();
                                if (connection != null)
                                    await this.LoginAsync(connection, singleSignOnDetails.SingleSignOnEnabled, users.FirstOrDefault(u => u.ConnectionName == connection)?.PostLogOutRedirectUrl);
                            }
                            else
                            {
                                // With one entry its connection is used. With none, connection is
                                // null, and LoginAsync then treats the login as a local
                                // connection.
                                connection = users.FirstOrDefault()?.ConnectionName;
                                this.Adapter.CanLogin = this.LoginInformationValid();
                                await this.LoginAsync(connection, singleSignOnDetails.SingleSignOnEnabled, users.FirstOrDefault()?.PostLogOutRedirectUrl);
                            }
                        }
                        // Any valid lookup ends the loop, whatever the modal or login outcome was.
                        // Only invalid lookups are retried.
                        break;
                    }
                    if (retryCount >= 3)
                    {
                        await this.Adapter.ShowErrorMessageAsync(LocalizableStrings.ApiLoginErrorMessage, LocalizableStrings.ApiLoginErrorTitle);
                        this.Adapter.CanLogin = true;
                        break;
                    }
                    await Task.Delay(250 * (int)Math.Pow(2.0, retryCount));
                    ++retryCount;
                }
            }, title: LocalizableStrings.LoggingYouIn_Title, message: LocalizableStrings.LoggingYouIn_Message);
        }

        /// <summary>
        /// Runs the external login through IAuthClient with a ten-minute (600 s) cancellation
        /// window. It then exchanges the returned access and identity tokens for an app token,
        /// retrying with the same backoff as Login.
        /// </summary>
        private async Task LoginAsync(string connection, bool singleSignOnEnabled, string postLoginRedirectUri)
        {
            CancellationTokenSource source = new CancellationTokenSource();
            source.CancelAfter(TimeSpan.FromSeconds(600.0));
            LoginResult result;
            try
            {
                LoginResult loginResult = await IoC.Resolve<IAuthClient>().LoginAsync(connection, Adapter.Username, source.Token);
                result = loginResult;
            }
            catch (Exception ex)
            {
                ILogger requiredService = IoC.Resolve<ILogger>();
                // Only an inner TaskCanceledException is reported as a timeout. Every other
                // exception, including one thrown directly, gets the identity-provider error
                // message. Both return before any token exchange.
                if (ex.InnerException is TaskCanceledException)
                {
                    requiredService.Error("LoginController.LoginAsync - Login Timeout.", ex.InnerException);
                    await Adapter.ShowErrorMessageAsync(LocalizableStrings.LoginAsyncTimeoutMessage, LocalizableStrings.LoginAsyncTimeoutTitle);
                    return;
                }
                else
                {
                    IoC.Resolve<ILogger>().Error("LoginController.LoginAsync - Auth0 / IDP Issue.", ex);
                    await Adapter.ShowErrorMessageAsync(LocalizableStrings.IdentityProviderLoginErrorMessage, LocalizableStrings.IdentityProviderLoginErrorTitle);
                    return;
                }
            }
            int retryCount = 0;
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                // Any old logout token is sent, ignoring the attempt limit, before the new session
                // is created.
                await this.ExpireToken(true);
                while (true)
                {
                    AuthenticationResponse response = await this.tokensService.CreateBasicFromOAuth(result.AccessToken, result.IdentityToken);
                    // A null or invalid response is retried after 250, 500 and 1000 ms. On the
                    // fourth failure the error is shown and the login button is enabled again.
                    if (response == null || !response.IsValid)
                    {
                        if (retryCount >= 3)
                        {
                            await this.Adapter.ShowErrorMessageAsync(LocalizableStrings.ApiLoginErrorMessage, LocalizableStrings.ApiLoginErrorTitle);
                            this.Adapter.CanLogin = true;
                            break;
                        }
                        await Task.Delay(250 * (int)Math.Pow(2.0, retryCount));
                        ++retryCount;
                    }
                    else
                    {
                        // A null or empty connection name marks the session as a local connection.
                        await this.FinishLogin(response, singleSignOnEnabled, postLoginRedirectUri, connection.IsNullOrEmpty());
                        break;
                    }
                }
            }, title: LocalizableStrings.LoggingYouIn_Title, message: LocalizableStrings.LoggingYouIn_Message);
        }

        /// <summary>
        /// Shared final step for the password and OAuth paths. An invalid response shows an error.
        /// A valid one is stored as the session and kept only if the current user loads and is not
        /// a SuperUser, then the app navigates to Home.
        /// </summary>
        private async Task FinishLogin(
            AuthenticationResponse response,
            bool singleSignOnEnabled,
            string postLoginRedirectUri,
            bool isLocalConnection)
        {
            if (response.IsInvalid)
            {
                // Starts from the server's own message. Only the username and password cases
                // replace it with a localized text, chosen by whether the login screen can show
                // hyperlinks.
                string errorMsg = response.ErrorMsg;
                string errorTitle = LocalizableStrings.LoginErrorTitle;
                switch (response.Status)
                {
                    case AuthenticationStatus.InvalidUsername:
                    case AuthenticationStatus.InvalidPassword:
                        errorMsg = this.capabilities.CanShowHyperlinksOnLoginScreen ? LocalizableStrings.LoginErrorMessage_CanShowHyperlinks : LocalizableStrings.LoginErrorMessage_CannotShowHyperlinks;
                        errorTitle = LocalizableStrings.LoginErrorTitle;
                        break;
                    case AuthenticationStatus.InvalidApiKey:
                        errorTitle = LocalizableStrings.LoginErrorTitle;
                        break;
                }
                // For single sign-on the identity provider session is closed too, before the error
                // is shown.
                if (singleSignOnEnabled)
                    await this.LogOutUser();
                await this.Adapter.ShowErrorMessageAsync(errorMsg, errorTitle);
            }
            else
            {
                // The session is stored before GetCurrentUser runs. Each failure path below sets
                // it back to null, so a rejected login leaves no session stored.
                preferencesManager.AuthenticationSession = new AuthenticationSession()
                {
                    Token = response.Token,
                    LogoutToken = response.LogoutToken,
                    Expiration = response.Expires,
                    SessionId = response.SessionId,
                    IsLocalConnection = isLocalConnection
                };
                ApiResponse<User> userResponse = await this.GetCurrentUser();
                if (userResponse.IsInvalid)
                {
                    preferencesManager.AuthenticationSession = null;
                    await Adapter.ShowErrorMessageAsync(LocalizableStrings.LoginErrorMessage_TryAgain, LocalizableStrings.LoginErrorTitle);
                }
                else
                {
                    User user = userResponse.Data;
                    // SuperUser accounts are refused here even after successful authentication.
                    if (user.UserType == Mobile.Models.UserType.SuperUser)
                    {
                        if (singleSignOnEnabled)
                            await this.LogOutUser();
                        preferencesManager.AuthenticationSession = null;
                        await Adapter.ShowErrorMessageAsync(LocalizableStrings.SuperUserLoginErrorMessage, LocalizableStrings.LoginErrorTitle);
                    }
                    else
                    {
                        AddUserDetailsToAuthenticationSession(user, Adapter.Username, postLoginRedirectUri);
                        await sessionManager.UnregisterForPushNotifications();
                        eventTracker.SetUsername(Adapter.Username);
                        // Sets InstallFlag to the string form of Guid.Empty.
                        preferencesManager.InstallFlag = Guid.Empty.ToString();
                        navigationProvider.GoTo(Adapter, MobileViews.Home, null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the stored session with the user's details. The postLogoutRedirectUri value is the
        /// connection's PostLogOutRedirectUrl on the OAuth path, or an empty string on the password
        /// path. The object is assigned back so the AuthenticationSession setter runs again with
        /// the completed details.
        /// </summary>
        private void AddUserDetailsToAuthenticationSession(
            User user,
            string username,
            string postLogoutRedirectUri)
        {
            AuthenticationSession authenticationSession = preferencesManager.AuthenticationSession;
            // DefaultLocationTId is null when the user has no default location.
            authenticationSession.DefaultLocationTId = user.DefaultLocation?.TId;
            authenticationSession.FirstName = user.FirstName;
            authenticationSession.LastName = user.LastName;
            authenticationSession.UserType = user.UserType;
            authenticationSession.UserId = user.TId;
            authenticationSession.AccountingUserId = user.AccountingUserId;
            authenticationSession.Username = username;
            authenticationSession.PostLogoutRedirectUri = postLogoutRedirectUri;
            preferencesManager.AuthenticationSession = authenticationSession;
        }

        private async Task<ApiResponse<User>> GetCurrentUser() =>
            await IoC.Resolve<UsersService>().GetCurrentUser();

        /// <summary>
        /// Ends the OAuth session with a 30-second cancellation window. It uses the redirect URI
        /// from the stored session, which is null when no session is stored. A result other than
        /// Success is only logged as a warning; the caller carries on either way.
        /// </summary>
        private async Task LogOutUser()
        {
            string postRedirectUri = preferencesManager.AuthenticationSession?.PostLogoutRedirectUri;
            CancellationTokenSource source = new CancellationTokenSource();
            source.CancelAfter(TimeSpan.FromSeconds(30.0));
            if (await IoC.Resolve<IAuthClient>().LogoutAsync(postRedirectUri, source.Token, "") != BrowserResultType.Success)
                IoC.Resolve<ILogger>().Warn("OAuth Logout Unsuccessful.");
        }
    }
}
