/*
 * Carries only the accounting user id of the user who filled.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class FillActionUserDetails
    {
        public string AccountingUserId { get; set; }
    }
}
