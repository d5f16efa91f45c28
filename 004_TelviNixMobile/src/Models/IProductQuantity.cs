 namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Interface for a simple list which holds a Product and a quantity tied to the view.
    /// </summary>
    public interface IProductQuantity
    {
        /// <summary>
        /// Same shape as IProductCodeQuantity but holds a Product and a decimal quantity.
        /// </summary>
        Product Product { get; }
        bool IsShip { get; }
        bool IsReturn { get; }
        decimal Quantity { get; }
        bool HasQuantity { get; }
    }
}
