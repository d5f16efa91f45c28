/*
 * Fetches the signed-in user's details from the REST API and converts the API model into the app's
 * User model. GetCurrentUser sends a CurrentUserDetailsRequest inside ExecuteApiAndWrapErrors. It
 * copies the identifiers and names directly and hands the default location and user type to the
 * two private mappers.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;
using UserType = TelviNix.Mobile.Models.UserType;
using ApiUserType = TelviNix.RestApi.Interface.Models.UserType;

namespace TelviNix.Mobile.Core.Services
{
    public class UsersService : BaseService
    {
        #region Public Methods

        public async Task<ApiResponse<User>> GetCurrentUser()
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new CurrentUserDetailsRequest();
                // The call is made with useAuthToken set, and its response supplies every field
                // copied into the User below.
                var response = await GetAndThrowIfError(request, useAuthToken: true);

                return new ApiResponse<User>
                {
                    Data = new User
                    {
                        TId = response.TId,
                        AccountingUserId = response.AccountingUserId,
                        FirstName = response.FirstName,
                        LastName = response.LastName,
                        DefaultLocation = MapLocation(response.DefaultLocation),
                        UserType = MapUserType(response.Type)
                    }
                };
            });
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Translates each of the four API user types into its app counterpart. Any other value
        /// throws, and that exception is raised inside the GetCurrentUser lambda.
        /// </summary>
        private UserType MapUserType(ApiUserType type)
        {
            return type switch
            {
                ApiUserType.FollowOnUser => UserType.FotUser,
                ApiUserType.LocationRestrictedUser => UserType.LocationRestrictedClientUser,
                ApiUserType.TASuperUser => UserType.SuperUser,
                ApiUserType.User => UserType.ClientUser,
                _ => throw new Exception("Unknown UserType")
            };
        }

        private Location MapLocation(LocationReference location)
        {
            // A user without a default location gets a null DefaultLocation rather than an empty
            // Location.
            if (location == null)
            {
                return null;
            }

            return new Location
            {
                MId = location.MId,
                Name = location.Name,
                TId = location.TId
            };
        }

        #endregion
    }
}
