namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// How many assets of a product code were counted, for a list or a receipt line. It is neither
    /// shipped nor returned.
    /// </summary>
    public class ProductCodeQuantity : IProductCodeQuantity
    {
        public ProductCode ProductCode { get; set; }
        public int Quantity { get; set; }
        public bool HasQuantity => Quantity > 0;
        public bool IsShip => false;
        public bool IsReturn => false;
    }
}
