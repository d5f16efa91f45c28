/*
 * Response statuses; most values match HTTP status codes, and OtherError is 999.
 */
namespace TelviNix.Mobile.Core.Responses;

public enum StatusCode
{
    Ok = 200,
    Accepted = 202,
    BadRequest = 400,
    NotAuthorized = 401,
    ServerError = 500,
    ServerUnavailable = 503,
    OtherError = 999
}
