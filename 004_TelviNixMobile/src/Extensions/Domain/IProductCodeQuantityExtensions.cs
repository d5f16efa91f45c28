/*
 * Sums the Quantity of each entry, and a null sequence counts as 0.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Extensions.Domain;

public static class IProductCodeQuantityExtensions
{
    public static int Quantity(this IEnumerable<IProductCodeQuantity> quantities)
    {
        return quantities == null ? 0 : quantities.Sum(q => q.Quantity);
    }
}
