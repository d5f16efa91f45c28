namespace TelviNix.RestApi.Interface.Documentation;

/// <summary>
/// General constants related to API calls, parameters, modeling, and documentation.
/// </summary>
public static class ApiConstants
{
    /// <summary>
    /// Unprocessable Entity 422 is not part of the HttpStatusCode
    /// enumeration, but this value can be used for clients
    /// when the application can process the request but encounters
    /// validation errors.
    /// </summary>
    public const int UnprocessableEntityStatusCode = 422;
    
    /// <summary>
    /// The expected formatting of a date sent on the
    /// URL string.
    /// </summary>
    public const string DateOnlyStringFormat = "yyyy-MM-dd";
}
