/*
 * Sync failure category separating unauthorized errors from all others; None is zero.
 */
namespace TelviNix.Mobile.Infrastructure;

public enum SyncErrorType
{
    None,
    Unauthorized,
    Other
}
