/*
 * Signs a user in through an OpenID Connect client and signs out. Both calls take a cancellation
 * token.
 */
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;

namespace TelviNix.Mobile.Core.Services;

public interface IAuthClient
{
    Task<LoginResult> LoginAsync(string connection,
                 string username,
                 CancellationToken token);

    /// <summary>
    /// logout_hint defaults to an empty string, so callers may omit it.
    /// </summary>
    Task<BrowserResultType> LogoutAsync(string postLogoutRedirectUri, CancellationToken token, string logout_hint="");
}
