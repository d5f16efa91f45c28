/*
 * OAuth scopes requested, as one space-separated string per OAuth convention.
 */
namespace TelviNix.Mobile.UI.Constants
{
    public static class Authentication
    {
        public const string OAuthScopes = "openid profile email";
    }
}
