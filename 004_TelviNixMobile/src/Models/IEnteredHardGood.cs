/*
 * Entered hard good whose display quantity is decimal, allowing fractional amounts.
 */
namespace TelviNix.Mobile.Models
{
    public interface IEnteredHardGood : IEnteredItem
    {
        decimal DisplayQuantity { get; }
    }
}
