/*
 * Entered asset whose display quantity is a whole number, unlike hard goods.
 */
namespace TelviNix.Mobile.Models
{
    public interface IEnteredAsset : IEnteredItem
    {
        int DisplayQuantity { get; }
    }
}
