/*
 * Pairs a product code TId with the quantity expected for it.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class ExpectedInventory
    {
        public int ProductCodeTId { get; set; }
        public int Quantity { get; set; }
    }
}
