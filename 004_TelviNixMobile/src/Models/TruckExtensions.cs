/*
 * Treats a truck as valid only when its TId is above zero.
 */
namespace TelviNix.Mobile.Models
{
    public static class TruckExtensions
    {
        public static bool IsValid(this Truck truck)
        {
            return truck.TId > 0;
        }
    }
}
