using System.Collections.Generic;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Whether the user signs in through single sign-on, with one entry per connection offered.
    /// </summary>
    public class SingleSignOnDetailsResponse
    {
        public bool SingleSignOnEnabled { get; set; }

        public List<UserSingleSignOnDetails> UserSingleSignOnDetailList { get; set; } = new List<UserSingleSignOnDetails>();
    }

    /// <summary>
    /// A sign-on connection of the user and where to go after logging out of it.
    /// </summary>
    public class UserSingleSignOnDetails
    {
        public string UserName { get; set; }

        public string DomainName { get; set; }

        public string ConnectionName { get; set; }

        public string PostLogOutRedirectUrl { get; set; }
    }
}
