/*
 * Id, code and description of a delivery service reason.
 */
namespace TelviNix.Mobile.Models
{
    public class DeliveryServiceReasonCode
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }
    }
}
