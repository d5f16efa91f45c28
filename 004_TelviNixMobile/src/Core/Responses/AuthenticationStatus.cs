/*
 * Login outcomes: success, bad credentials or key, lockout, general error, offline.
 */
namespace TelviNix.Mobile.Core.Responses;

public enum AuthenticationStatus
{
    Success = 0,
    InvalidPassword = 1,
    LockedOut = 2,
    InvalidApiKey = 3,
    InvalidUsername = 4,
    GeneralError = 5,
    Offline = 6
}
