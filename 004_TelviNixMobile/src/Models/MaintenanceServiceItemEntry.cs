/*
 * A service item entry that also carries the serviced assets, plus a lookup for the entry that
 * matches an order line.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    public class MaintenanceServiceItemEntry : ServiceItemEntry
    {
        public List<AssetEntry> Assets { get; set; }
    }

    public static class EnumerableOfMaintenanceServiceItemEntryExtensions
    {
        public static MaintenanceServiceItemEntry MatchingLineItem(this IEnumerable<MaintenanceServiceItemEntry> entries, OrderLineItem lineItem)
        {
            // Returns the first entry with the same service product code id and line number, or
            // null when none match.
            return entries.FirstOrDefault(x =>
                x.ServiceProductCode?.Id == lineItem?.ServiceProductCode?.Id &&
                x.LineNumber == lineItem?.LineNumber);
        }
    }
}
