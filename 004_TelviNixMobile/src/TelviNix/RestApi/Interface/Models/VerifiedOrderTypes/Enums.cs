namespace TelviNix.RestApi.Interface.Models.VerifiedOrderTypes;

/// <summary>
/// An enum that indicates which type of activity this order is for.
/// </summary>
public enum ActivityType
{
    /// <summary>
    /// This order is for a delivery.
    /// </summary>
    Delivery = 0,

    /// <summary>
    /// This order is for a branch transfer.
    /// </summary>
    BranchTransfer = 1,

    /// <summary>
    /// This order is for an accounting adjustment.
    /// </summary>
    AccountingAdjustment = 2,

    /// <summary>
    /// This order is for a fill.
    /// </summary>
    Fill = 3,

    /// <summary>
    /// This order is for a linked exchange.
    /// </summary>
    LinkedExchange = 4
}

/// <summary>
/// Delivery types
/// </summary>
public enum DeliveryType
{
    /// <summary>
    /// Zero is All, so a field left unset reads as All rather than Truck or Dock.
    /// </summary>
    All = 0,
    Truck = 1,
    Dock = 2
}
