/*
 * Expected and found quantities of one product code in a customer audit.
 */
namespace TelviNix.Mobile.Models
{
    public class CustomerAuditStatusForProductCode
    {

        public ProductCode ProductCode { get; set; }

        public int ExpectedQuantity { get; set; }

        public int FoundQuantity { get; set; }
    }
}
