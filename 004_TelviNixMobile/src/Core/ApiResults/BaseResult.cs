/*
 * Result base carrying an optional status with message and error code.
 */
namespace TelviNix.Mobile.Core.ApiResults;

public class BaseResult
{
    public Status? ResponseStatus { get; set; }
}

public class Status
{
    public string? Message { get; set; }
    public string? ErrorCode { get; set; }
}
