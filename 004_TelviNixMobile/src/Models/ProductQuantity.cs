namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A product with a quantity in one direction.
    /// </summary>
    public class ProductQuantity : IProductQuantity
    {
        public Product Product { get; set; }
        public bool IsShip { get; set; }
        public bool IsReturn => !IsShip;
        public decimal Quantity { get; set; }
        public bool HasQuantity => Quantity > 0;
    }
}
