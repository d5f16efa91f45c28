/*
 * Ties a reason code TId to optional product code, hard-good product code and billing code TIds.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class DifferenceReasonCodeData
    {
        public int ReasonCodeTId { get; set; }
        public int? ProductCodeTId { get; set; }
        public int? HardGoodProductCodeTId { get; set; }
        public int? BillingCodeTId { get; set; }
    }
}
