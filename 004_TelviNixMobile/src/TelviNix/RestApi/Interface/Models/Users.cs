using ServiceStack;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Asks for the details of the signed-in user.
    /// </summary>
    [Route("/users/current", "GET")]
    public class CurrentUserDetailsRequest : IReturn<UserDetailsResult>
    {
    }

    public class UserDetailsResult
    {
        public int TId { get; set; }
        public string AccountingUserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public UserType Type { get; set; }
        public LocationReference DefaultLocation { get; set; }
    }
}
