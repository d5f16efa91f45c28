/*
 * Posts a request to email a delivery receipt for a customer MId and order number, returning
 * TAResponse.
 */
using ServiceStack;
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    [Route("/deliveries/emailreceipt", "POST")]
    public class EmailDeliveryReceipt : IReturn<TAResponse>
    {
        /// <summary>
        /// Several recipients go in this one string, joined by commas or semicolons, such as two
        /// addresses separated by ";".
        /// </summary>
        [ApiMember(DataType="int", Description="A comma- or semicolon-delimited list of recipients.",IsRequired=true,Name="EmailRecipients", ParameterType = "path")]
        public string EmailRecipients { get; set; }

        public string CustomerMId { get; set; }
        public string OrderNumber { get; set; }
    }
}
