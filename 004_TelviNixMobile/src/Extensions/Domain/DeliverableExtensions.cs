/*
 * Filters a sequence of deliverables by direction, keeping those flagged IsShip or those flagged
 * IsReturn, and keeping the element type.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Extensions.Domain;

public static class DeliverableExtensions
{
    public static IEnumerable<T> Shipped<T>(this IEnumerable<T> sourceList) where T : IDeliverable
    {
        return sourceList.Where(a => a.IsShip);
    }

    public static IEnumerable<T> Returned<T>(this IEnumerable<T> sourceList) where T : IDeliverable
    {
        return sourceList.Where(a => a.IsReturn);
    }
}
