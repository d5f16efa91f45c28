/*
 * Signs users in and out through Auth0 using the settings from OAuthSettings. Each call builds a
 * new Auth0Client. Its redirect URI is formed from the configured domain under the app's custom
 * scheme.
 */
using Auth0.OidcClient;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using System.Threading;
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;

namespace TelviNix.Mobile.UI.Droid.Services
{
    public class AuthClient : Core.Services.IAuthClient
    {
        private static Auth0Client GetAuth0Client(string postLogoutRedirectUri = "")
        {
            var oAuthConfig = OAuthSettings.GetOAuthConfig();

            var redirectUri = $"com.telvinix.mono://{oAuthConfig.Domain}/android/com.telvinix.mono/callback";
            // With a caller value X, the result is X followed by "&post_logout_redirect_uri=" and
            // the redirect URI. So X must already contain a query string for the result to be well
            // formed. With no value, the redirect URI itself is used.
            postLogoutRedirectUri = postLogoutRedirectUri.HasValue() ? postLogoutRedirectUri + $"&post_logout_redirect_uri={redirectUri}" : redirectUri;

            return new Auth0Client(new Auth0ClientOptions
            {
                Domain = oAuthConfig.Domain,
                RedirectUri = redirectUri,
                PostLogoutRedirectUri = postLogoutRedirectUri,
                ClientId = oAuthConfig.ClientId,
                Scope = "openid profile email"
            });
        }
        
        public async Task<LoginResult> LoginAsync(string connection, string username, CancellationToken token)
        {
            var appData = IoC.Resolve<AppData>();
            // login_hint carries the username only when no connection is given. Otherwise it is
            // sent empty. prompt=login forces the credential screen.
            var loginData = new { connection, login_hint = connection.DoesNotHaveValue() ? username : string.Empty, prompt = "login" };

            var result = await GetAuth0Client().LoginAsync(loginData, token);
            // The flag is set once LoginAsync returns, whatever the result holds. If the login
            // throws, the flag is never set.
            appData.Set("isLoggingIn", true);
            return result;
        }
        
        public async Task<BrowserResultType> LogoutAsync(string postLogoutRedirectUri, CancellationToken token, string logout_hint)
        {
            // The hint is sent as an extra logout parameter, and the first argument asks for a
            // federated logout as well.
            return await GetAuth0Client(postLogoutRedirectUri).LogoutAsync(true, new { logout_hint }, token);
        }
    }
}
