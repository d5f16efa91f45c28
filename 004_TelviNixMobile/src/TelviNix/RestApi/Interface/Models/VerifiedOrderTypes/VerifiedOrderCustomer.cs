/*
 * Carries only the customer MId for a verified order.
 */
namespace TelviNix.RestApi.Interface.Models.VerifiedOrderTypes
{
    public class VerifiedOrderCustomer
    {
        /// <summary>
        /// EnteredCustomer.MId
        /// </summary>
        public string MId { get; set; }
    }
}
