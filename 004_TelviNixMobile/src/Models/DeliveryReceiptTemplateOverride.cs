/*
 * Stores the id and content of a delivery receipt template override.
 */
namespace TelviNix.Mobile.Models
{
    public class DeliveryReceiptTemplateOverride
    {
        public int Id { get; set; }
        public string Content { get; set; }
    }
}
