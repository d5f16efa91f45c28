namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Mobile action ids that the code refers to by name. Several names stand for the same id.
/// </summary>
public enum ActionType
{
    /// <summary>
    /// Adding or editing an asset from within another action (child action 0).
    /// </summary>
    Add = 0,
    SubscriptionFiFo = 0,
    Containerize = 1,
    /// <summary>
    /// The delivery action, also used for transfers between branches.
    /// </summary>
    BranchTransfer = 6,
    Manufacture = 13,
    QualityControl = 24,
    Recall = 42,
    RetailPack = 49,
    LoadTruck = 55,
    Refill = 63,
    LocationChange = 64,
    /// <summary>
    /// Maintenance at the customer's site.
    /// </summary>
    FieldServiceIssue = 64,
    PreOrder = 101,
    Inspection = 108,
    CenterTransfer = 110,
    RefillRequired = 145,
    MaintenanceWorkOrder = 10015
}

/// <summary>
/// Delivery actions whose allowed use states stand for a kind of delivery.
/// </summary>
public enum BaseDeliveryActionType
{
    /// <summary>
    /// Delivery against a branch transfer order.
    /// </summary>
    Order = 121
}
