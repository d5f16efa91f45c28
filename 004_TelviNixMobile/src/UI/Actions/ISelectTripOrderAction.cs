/*
 * Persisted action that holds a trip order, its line items and a location label.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions;

public interface ISelectTripOrderAction : IPersistedAction
{
    string LocationLabel { get; }

    IEnumerable<OrderLineItem> GetLineItems(Order order);

    Order? Order { get; set; }

    bool HasPlannedOrder { get; }
}
