namespace TelviNix.RestApi.Interface.Documentation;

/// <summary>
/// TelviNix specific http headers expected during web service communcations
/// with the REST API.
/// </summary>
public static class TAHttpHeaders
{
    /// <summary>
    /// The key under which the authentication token should
    /// be put when communicating with AuthenticationApi endpoints.
    /// </summary>
    public const string Token = "X-Token";

    /// <summary>
    /// The key under which the consumer's <see cref="RestApi.Interface.Models.References.ApiKeyReference"/>
    /// should be placed on API call request headers.
    /// </summary>
    public const string ApiKey                 = "X-API-Key";

    /// <summary>
    /// Allows an api consumer to impersonate a user during an api request.
    /// </summary>
    public const string ImpersonateUser             = "X-Impersonate-User";
    
    /// <summary>
    /// Indicates which authentication method was used to impersonate a user.
    /// </summary>
    public const string ImpersonationMethod         = "X-Impersonation-Method";

    /// <summary>
    /// Http header indicating the correlation id to be used in logging system calls
    /// related to a mobile application or web application request.
    /// </summary>
    public const string CorrelationId               = "X-CorrelationId";
}
