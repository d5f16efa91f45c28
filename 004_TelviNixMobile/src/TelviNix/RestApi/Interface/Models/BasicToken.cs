using System;
using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Signs in with a user name and password and returns a basic token.
    /// </summary>
    [Route("/tokens/basic", "POST")]
    public class CreateBasicToken : IReturn<BasicTokenResponse>, IUserSignOnInformationRequest
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }

    /// <summary>
    /// Exchanges the tokens of a single sign-on login for a basic token.
    /// </summary>
    [Route("/tokens/basic/oauth", "POST")]
    public class CreateBasicTokenFromOAuth : IReturn<BasicTokenResponse>
    {
        public string AccessToken { get; set; }

        public string IdentityToken { get; set; }
    }

    /// <summary>
    /// A basic token: Token goes with each request, LogoutToken expires it.
    /// </summary>
    public class BasicTokenResponse
    {
        public string Token { get; set; }

        public string LogoutToken { get; set; }

        public string SessionId { get; set; }

        public DateTime Expires { get; set; }
    }

    /// <summary>
    /// Whether the user signs in through single sign-on, and through which connections.
    /// </summary>
    [Route("/tokens/singlesignon/{UserName}", "GET")]
    public class SingleSignOnDetailsRequest : IReturn<SingleSignOnDetailsResponse>, IUserSignOnInformationRequest
    {
        public string UserName { get; set; }
    }
}
