// Stand-in for Auth0.OidcClient (the Auth0 sign-in client of the Android app). It runs the real OpenID
// Connect flow of IdentityModel.OidcClient against https://{Domain}, but the sign-in page needs a
// browser, and the host has none: the browser step ends with an error, so sign-in reports that error
// instead of a session and sign-out reports the browser's failure.
using IdentityModel.Client;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;

namespace Auth0.OidcClient
{
    public partial class Auth0ClientOptions
    {
        public string Domain { get; set; }
        public string ClientId { get; set; }
        public string RedirectUri { get; set; }
        public string PostLogoutRedirectUri { get; set; }
        public string Scope { get; set; } = "openid profile email";
    }

    public partial class Auth0Client
    {
        private readonly Auth0ClientOptions options;
        private readonly IdentityModel.OidcClient.OidcClient oidcClient;
        private readonly IBrowser browser = new NoBrowser();

        public Auth0Client(Auth0ClientOptions options)
        {
            this.options = options;
            oidcClient = new IdentityModel.OidcClient.OidcClient(new OidcClientOptions
            {
                Authority = "https://" + options.Domain,
                ClientId = options.ClientId,
                Scope = options.Scope,
                RedirectUri = options.RedirectUri,
                PostLogoutRedirectUri = options.PostLogoutRedirectUri,
                Browser = browser,
            });
        }

        public Task<LoginResult> LoginAsync(object extraParameters = null, CancellationToken cancellationToken = default) =>
            oidcClient.LoginAsync(new LoginRequest { FrontChannelExtraParameters = Parameters.FromObject(extraParameters) }, cancellationToken);

        /// <summary>
        /// Opens Auth0's logout page (/v2/logout) in the browser, which returns to PostLogoutRedirectUri.
        /// </summary>
        public async Task<BrowserResultType> LogoutAsync(bool federated = false, object extraParameters = null, CancellationToken cancellationToken = default)
        {
            var parameters = Parameters.FromObject(extraParameters);
            parameters.Add("client_id", options.ClientId);
            parameters.Add("returnTo", options.PostLogoutRedirectUri);
            var query = string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
            var logoutUrl = $"https://{options.Domain}/v2/logout?{query}" + (federated ? "&federated" : string.Empty);

            var result = await browser.InvokeAsync(new BrowserOptions(logoutUrl, options.PostLogoutRedirectUri), cancellationToken);
            return result.ResultType;
        }

        /// <summary>
        /// The host's browser: there is none, so every page it is asked to show fails.
        /// </summary>
        private sealed class NoBrowser : IBrowser
        {
            public Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default) =>
                Task.FromResult(new BrowserResult
                {
                    ResultType = BrowserResultType.UnknownError,
                    Error = "No browser is available on this host to show " + options.StartUrl
                });
        }
    }
}
