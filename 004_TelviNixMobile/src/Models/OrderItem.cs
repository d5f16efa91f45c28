namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A product ordered with the quantities to ship and to return.
    /// </summary>
    public class OrderItem
    {
        public Product Product { get; set; }
        public decimal ShipQuantity { get; set; }
        public int ReturnQuantity { get; set; }

        public bool HasAnyQuantity => ShipQuantity > 0 || ReturnQuantity > 0;

        public bool HasDirectionQuantity(bool isShip)
        {
            return GetDirectionQuantity(isShip) > 0;
        }

        public decimal GetDirectionQuantity(bool isShip)
        {
            return isShip ? ShipQuantity : ReturnQuantity;
        }
    }
}
