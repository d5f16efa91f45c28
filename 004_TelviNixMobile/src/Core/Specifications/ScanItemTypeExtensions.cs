/*
 * Extension predicates over a collection of scan item types. Each Supports method reports whether
 * one specific type is present. ContainsExact tests set equality, which the specification factory
 * uses to recognise multi-type scan combos.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Core.Specifications
{
    public static class ScanItemTypeExtensions
    {
        public static bool SupportsCustomerForDelivery(this IEnumerable<ScanItemType> itemTypes)
        {
            return itemTypes.Contains(ScanItemType.CustomerIdForDelivery);
        }

        public static bool SupportsCustomerForMaintenance(this IEnumerable<ScanItemType> itemTypes)
        {
            return itemTypes.Contains(ScanItemType.CustomerIdForMaintenance);
        }

        public static bool SupportsOrderNumber(this IEnumerable<ScanItemType> itemTypes)
        {
            return itemTypes.Contains(ScanItemType.OrderNumber);
        }

        public static bool SupportsMaintenanceWorkOrderNumber(this IEnumerable<ScanItemType> itemTypes)
        {
            return itemTypes.Contains(ScanItemType.MaintenanceWorkOrderNumber);
        }

        public static bool SupportsTruck(this IEnumerable<ScanItemType> itemTypes)
        {
            // Truck support is detected through the TruckLocationStr type; there is no separate
            // truck type.
            return itemTypes.Contains(ScanItemType.TruckLocationStr);
        }

        public static bool SupportsTrip(this IEnumerable<ScanItemType> itemTypes)
        {
            return itemTypes.Contains(ScanItemType.Trip);
        }

        /// <summary>
        /// True when the combo holds exactly the given types, in any order; repeats are ignored.
        /// </summary>
        public static bool ContainsExact(this IEnumerable<ScanItemType> itemTypes, params ScanItemType[] types)
        {
            // The input is copied into a HashSet first, so duplicates collapse and order is
            // ignored before SetEquals compares. For example, {Trip, OrderNumber, Trip} equals
            // (OrderNumber, Trip) but does not equal (OrderNumber).
            return new HashSet<ScanItemType>(itemTypes).SetEquals(types);
        }
    }
}
