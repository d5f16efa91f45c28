namespace TelviNix.Mobile.Core.Responses;

public enum AuthenticationStatus
{
    /// <summary>
    /// Zero is Success, so a default-initialized status reads as success.
    /// </summary>
    Success = 0,
    InvalidUserPassword = 1,
    LockedOut = 2,
    InvalidApiKey = 3,
    UserNotFound = 4,
    OtherError = 5
}
