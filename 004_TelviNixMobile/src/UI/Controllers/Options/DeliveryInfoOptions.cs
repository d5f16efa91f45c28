/*
 * Holds display flags for a delivery info view and the order number, plus the callbacks raised
 * when the user changes the truck, holder, trip, notes, order number, purchase order or price
 * display.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class DeliveryInfoOptions
{
    public bool ShowTruck { get; set; }
    public bool ShowTrip { get; set; }
    public bool IsTripRequired { get; set; }
    public bool UseInvoiceRepository { get; set; }
    public string OrderNumber { get; set; }
    public bool IsShowPricesVisible { get; set; }
    public bool ShowPrices { get; set; }

    /// <summary>
    /// Unlike the callbacks below, this one has no default and stays null until set.
    /// </summary>
    public Action<bool> ShowPricesChanged { get; set; }

    /// <summary>
    /// The empty defaults let these callbacks be invoked without null checks when the host sets
    /// none.
    /// </summary>
    public Action<Truck, bool> TruckSelected { get; set; } = (_, _) => { /* default behavior */ };
    public Action<string> NotesChanged { get; set; } = _ => { /* default behavior */ };
    public Action<Holder, bool> HolderSelected { get; set; } = (_, _) => { /* default behavior */ };
    public Action<OrderTrip, bool> TripSelected { get; set; } = (_, _) => { /* default behavior */ };
    public Action<ScannedItem> OrderNumberChanged { get; set; } = _ => { /* default behavior */ };
    public Action<string> PurchaseOrderChanged { get; set; } = _ => { /* default behavior */ };
}
