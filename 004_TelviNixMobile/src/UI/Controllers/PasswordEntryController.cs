/*
 * Drives the password step of sign-in for a username that has already been supplied. The adapter's
 * callbacks cover login, cancel, forgot-password and show/hide password. The Login button stays
 * enabled only while a password is present. A login checks the password again and skips the
 * request when offline. Otherwise it calls the token service under a progress indicator, then
 * either dismisses with the response or shows an error chosen from the authentication status.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class PasswordEntryController : BaseController<IPasswordEntryAdapter, PasswordEntryController>
{
    private readonly TokensService tokensService;
    private readonly string username;
    private readonly INavigationProvider navigationProvider;
    private readonly IPreferencesManager preferencesManager;
    /// <summary>
    /// Tracks whether the password is shown as plain text; ToggleShowPassword flips it and keeps
    /// PasswordMode and the link text in step.
    /// </summary>
    private bool showPassword;
    private readonly ICapabilities capabilities;

    public PasswordEntryController(IPasswordEntryAdapter adapter, PasswordEntryOptions options) : base(adapter)
    {
        username = options.Username;
        tokensService = IoC.Resolve<TokensService>();
        navigationProvider = IoC.Resolve<INavigationProvider>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        capabilities = IoC.Resolve<ICapabilities>();
    }

    public static void Create(IPasswordEntryAdapter adapter, PasswordEntryOptions options) => new PasswordEntryController(adapter, options);

    #region BaseController implementation

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.Cancel = Cancel;
        // The password is normally empty at this point, so Login usually starts disabled until
        // PasswordTextChanged fires.
        Adapter.CanLogin = LoginInformationValid();
        Adapter.EnableDone = false;
        Adapter.Login = Login;
        // The Login button and the keyboard's activate action share one handler, so both go
        // through the same validation.
        Adapter.LoginActivate = Login;
        Adapter.OpenForgotPassword = OpenForgotPassword;
        Adapter.PasswordTextChanged = LoginInformationChanged;
        Adapter.ToggleShowPassword = ToggleShowPassword;
        Adapter.Username = username;
        showPassword = false;
        Adapter.PasswordMode = PasswordMode.Obscured;
        Adapter.ToggleShowPasswordText = LocalizableStrings.LinkShowPassword;
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        Adapter.CanLogin = LoginInformationValid();
    }

    #endregion

    private void Cancel()
    {
        Adapter.CancelAndDismiss();
    }

    private void OpenForgotPassword()
    {
        // The forgot-password page address is built from the host name held in the preferences and
        // opened through the navigation provider.
        navigationProvider.OpenHyperlink(Adapter, $"https://{preferencesManager.Hostname}/pwd.aspx");
    }

    private bool LoginInformationValid() => Adapter.Password.HasValue();

    private void ToggleShowPassword()
    {
        showPassword = !showPassword;
        Adapter.PasswordMode = showPassword ? PasswordMode.Visible : PasswordMode.Obscured;
        Adapter.ToggleShowPasswordText = showPassword ? LocalizableStrings.LinkHidePassword : LocalizableStrings.LinkShowPassword;
    }

    private async Task Login()
    {
        // The check is repeated here because the activate action can fire even when the Login
        // button is disabled.
        if (!LoginInformationValid())
            return;

        Adapter.DismissKeyboard();

        // When offline, no request is sent; the typed password is cleared and an offline error is
        // shown.
        if (IsOffline())
        {
            ClearPassword();
            await Adapter.ShowErrorMessageAsync(LocalizableStrings.NetworkOffline, LocalizableStrings.LoginErrorTitle);
        }
        else
        {
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                // The username is lower-cased before it is sent, and the password is sent exactly
                // as typed.
                var response = await tokensService.CreateBasic(Adapter.Username.ToLower(), Adapter.Password);
                
                if (response.IsInvalid)
                {
                    string message;
                    string errorTitle;
                    switch (response.Status)
                    {
                        // An Offline status reported by the service gets the same message as a
                        // wrong password. The wording depends on whether the login screen can show
                        // hyperlinks.
                        case AuthenticationStatus.InvalidPassword:
                        case AuthenticationStatus.Offline:
                            message = capabilities.CanShowHyperlinksOnLoginScreen
                                ? LocalizableStrings.LoginErrorMessage_CanShowHyperlinks
                                : LocalizableStrings.LoginErrorMessage_CannotShowHyperlinks;
                            errorTitle = LocalizableStrings.LoginErrorTitle;
                            break;
                        // An API key failure keeps the login title but shows the server's own
                        // error text.
                        case AuthenticationStatus.InvalidApiKey:
                            errorTitle = LocalizableStrings.LoginErrorTitle;
                            message = response.ErrorMsg;
                            break;
                        case AuthenticationStatus.GeneralError:
                        // Any status not listed falls here, so it shows a network-error title with
                        // the server's message.
                        default:
                            errorTitle = LocalizableStrings.NetworkErrorTitle;
                            message = response.ErrorMsg;
                            break;
                    }

                    await Adapter.ShowErrorMessageAsync(message, errorTitle);
                }
                else
                {
                    // A successful response goes back to the caller through the adapter when the
                    // screen is dismissed.
                    Adapter.SuccessAndDismiss(response);
                }
            }, null, null, LocalizableStrings.LoggingYouIn_Title, LocalizableStrings.LoggingYouIn_Message);
        }
    }

    private void ClearPassword()
    {
        Adapter.Password = string.Empty;
    }

    private void LoginInformationChanged()
    {
        Adapter.CanLogin = LoginInformationValid();
    }
}
