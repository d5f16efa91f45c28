/*
 * Carries only the accounting user id for a verified order.
 */
namespace TelviNix.RestApi.Interface.Models.VerifiedOrderTypes
{
    public class VerifiedOrderUserDetails
    {
        public string AccountingUserId { get; set; }
    }
}
