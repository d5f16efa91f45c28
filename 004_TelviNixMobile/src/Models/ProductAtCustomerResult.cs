namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// How many assets of a product code a customer holds.
    /// </summary>
    public class ProductAtCustomerResult
    {
        public ProductCode ProductCode { get; set; }
        public int Quantity { get; set; }
    }
}
