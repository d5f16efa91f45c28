/*
 * Outcome of a print attempt: success, or the stage at which it failed.
 */
namespace TelviNix.Mobile.Infrastructure.Printing;

public enum PrintResult
{
    Success,
    UnableToConnect,
    UnableToWrite,
    UnableToVerifyCompletion,
    UnexpectedError
}
