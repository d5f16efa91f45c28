using ServiceStack;
using TelviNix.Mobile.Core.Responses;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Core.Services;

/// <summary>
/// Creates and expires the basic tokens that authenticate the app's requests.
/// </summary>
public class TokensService : BaseService
{
    /// <summary>
    /// True when the server expired the logout token; any failure gives false.
    /// </summary>
    public async Task<bool> ExpireToken(string logoutToken)
    {
        try
        {
            await DeleteAndThrowIfError(new ExpireToken { LogoutToken = logoutToken }, useAuthToken: false, shouldLogOutOnAuthFailure: false);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public Task<AuthenticationResponse> CreateBasic(string username, string password)
    {
        return CreateToken(new CreateBasicToken { UserName = username, Password = password });
    }

    public Task<AuthenticationResponse> CreateBasicFromOAuth(string accessToken, string identityToken)
    {
        return CreateToken(new CreateBasicTokenFromOAuth { AccessToken = accessToken, IdentityToken = identityToken });
    }

    public Task<ApiResponse<SingleSignOnDetailsResponse>> GetSingleSignOnDetails(string username)
    {
        return ExecuteApiAndWrapErrors(async () => new ApiResponse<SingleSignOnDetailsResponse>
        {
            Data = await GetAndThrowIfError(new SingleSignOnDetailsRequest { UserName = username }, useAuthToken: false)
        }, useServerError: true);
    }

    /// <summary>
    /// A server refusal becomes an invalid response whose status follows the server's error code;
    /// a request that reaches no server gives Offline.
    /// </summary>
    private async Task<AuthenticationResponse> CreateToken(IReturn<BasicTokenResponse> request)
    {
        try
        {
            var token = await PostAndThrowIfError(request, useAuthToken: false, shouldLogOutOnAuthFailure: false);
            return new AuthenticationResponse
            {
                Token = token.Token,
                LogoutToken = token.LogoutToken,
                SessionId = token.SessionId,
                Expires = token.Expires,
                Status = AuthenticationStatus.Success
            };
        }
        catch (WebServiceException webEx)
        {
            return new AuthenticationResponse
            {
                IsInvalid = true,
                ErrorMsg = webEx.ErrorMessage ?? webEx.Message,
                Status = webEx.ErrorCode switch
                {
                    "InvalidCredentials" => AuthenticationStatus.InvalidPassword,
                    "UserNotFound" => AuthenticationStatus.InvalidUsername,
                    "UserLockedOut" => AuthenticationStatus.LockedOut,
                    "InvalidApiKey" => AuthenticationStatus.InvalidApiKey,
                    _ => AuthenticationStatus.GeneralError
                }
            };
        }
        catch (Exception ex) when (ex is HttpRequestException or System.Net.WebException or TaskCanceledException)
        {
            return new AuthenticationResponse
            {
                IsInvalid = true,
                ErrorMsg = ex.Message,
                Status = AuthenticationStatus.Offline
            };
        }
    }
}
