/*
 * Describes a sync request: forced live or reference updates, old and new working locations,
 * inventory locations and delivery routes, and title and refresh switches.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class DatabaseSyncOptions : IControllerOptions
{
    public bool ForceLiveUpdate { get; set; }
    public bool ForceReferenceUpdate { get; set; }
    public Location NewWorkingLocation { get; set; }
    public Location OldWorkingLocation { get; set; }
    public Location NewInventoryLocation { get; set; }
    public Location OldInventoryLocation { get; set; }
    public DeliveryRoute NewDeliveryRoute { get; set; }
    public DeliveryRoute OldDeliveryRoute { get; set; }
    public int? ParentHolderIdForCustomerAudit { get; set; }
    public string TitleOverride { get; set; }
    public bool SkipParentAdapterRefresh { get; set; }
    public bool PreserveLocalWorkingLocation { get; set; }

    /// <summary>
    /// True whenever any new value is set, even when it equals the old one.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public bool UserDetailsChanged => NewWorkingLocation != null || NewInventoryLocation != null ||
                                      NewDeliveryRoute != null;

    /// <summary>
    /// Compares TId with null propagation. Null on both sides means no change, while null on only
    /// one side counts as a change; for example, an old TId of 5 with a null new location gives
    /// true.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public bool UpdateWorkingLocation => NewWorkingLocation?.TId != OldWorkingLocation?.TId;

    [Newtonsoft.Json.JsonIgnore]
    public bool UpdateInventoryLocation => NewInventoryLocation?.TId != OldInventoryLocation?.TId;

    /// <summary>
    /// Routes are compared by Id, where the locations above use TId.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public bool UpdateDeliveryRoute => NewDeliveryRoute?.Id != OldDeliveryRoute?.Id;
}
