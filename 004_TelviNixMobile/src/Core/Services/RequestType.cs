namespace TelviNix.Mobile.Core.Services;

/// <summary>
/// Specifies the timeout value to use on HTTP requests against TelviNix web service.
/// </summary>
public enum RequestType
{
    /// <summary>
    /// Files and LongGet share 120, so the two members are equal and compare equal.
    /// </summary>
    Get = 30,
    PostOrDelete = 60,
    Database = 300,
    Files = 120,
    LongGet = 120,
    ShortGet = 5,
}
