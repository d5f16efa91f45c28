namespace TelviNix.RestApi.Interface.Documentation;

/// <summary>
/// A set of constants for referring to the http methods used for TelviNix endpoints.
/// </summary>
public static class HttpMethods
{
    /// <summary>
    /// Http get method.
    /// </summary>
    public const string Get = "GET";
    
    
    /// <summary>
    /// Http put method.
    /// </summary>
    public const string Put = "PUT";
    
    /// <summary>
    /// Http post method.
    /// </summary>
    public const string Post = "POST";
}
