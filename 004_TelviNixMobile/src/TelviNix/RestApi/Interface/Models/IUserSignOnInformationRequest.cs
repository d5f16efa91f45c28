namespace TelviNix.RestApi.Interface.Models;

/// <summary>
/// Interface for shared properties about logging in with a credential.
/// </summary>
public interface IUserSignOnInformationRequest
{
    /// <summary>
    /// User name used to log in to TelviNix
    /// </summary>
    string UserName { get; set; }
}
