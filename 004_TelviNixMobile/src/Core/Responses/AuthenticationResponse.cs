/*
 * Holds an authentication attempt's tokens, session id and expiry. IsValid requires IsInvalid to
 * be false and Status to equal Success.
 */
namespace TelviNix.Mobile.Core.Responses
{
    public class AuthenticationResponse
    {
        public bool IsInvalid { get; set; }
        public string? ErrorMsg { get; set; }
        public string? Token { get; set; }
        public string? LogoutToken { get; set; }
        public string? SessionId { get; set; }
        public DateTime Expires { get; set; }
        public AuthenticationStatus Status { get; set; }
        public bool IsValid => !IsInvalid && Status == AuthenticationStatus.Success;
    }
}
