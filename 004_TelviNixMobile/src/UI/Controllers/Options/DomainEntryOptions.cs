/*
 * Carries a list of single sign-on details for domain entry.
 */
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class DomainEntryOptions : IControllerOptions
{
    public List<UserSingleSignOnDetails> UserSingleSignOnDetailsList { get; set; }
}
