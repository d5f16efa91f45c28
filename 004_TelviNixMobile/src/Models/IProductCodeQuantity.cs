namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Interface for a simple list which holds a ProductCode and a quantity tied to the view.
    /// </summary>
    public interface IProductCodeQuantity : IDeliverable
    {
        /// <summary>
        /// An int, whereas IProductQuantity uses a decimal.
        /// </summary>
        int Quantity { get; }

        /// <summary>
        /// Lets lists skip rows whose quantity is zero.
        /// </summary>
        bool HasQuantity { get; }
    }
}
