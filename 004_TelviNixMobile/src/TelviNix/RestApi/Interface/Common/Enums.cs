using System.Runtime.Serialization;

namespace TelviNix.RestApi.Interface.Common;

/// <summary>
/// An order priority rank.
/// </summary>
public enum OrderPriority
{
    /// <summary>
    /// Normal priority.
    /// </summary>
    Normal = 0,
    /// <summary>
    /// Urgent priority.
    /// </summary>
    Urgent = 1,
    /// <summary>
    /// High priority.
    /// </summary>
    High = 2,
    /// <summary>
    /// Low priority.
    /// </summary>
    Low = 4
}

/// <summary>
/// The type of value entered in a dynamic form entry.
/// </summary>
[DataContract]
public enum DynamicFormEntryType
{
    /// <summary>
    /// These five names and values match AssetIntakeCustomRecordPropertyDataTypes and
    /// MaintenanceCustomRecordPropertyDataTypes, so converting between them by cast or by name
    /// lands on the same member. A change here needs the same change in both.
    /// </summary>
    Text = 0,
    
    Signature = 1,
    
    Boolean = 2,
    
    DateTime = 3,
    
    /// <summary>
    /// This is a separate member from Signature (1), so a switch over this enum that handles only
    /// Signature does not cover entries of this type.
    /// </summary>
    SignatureBase64Png = 4
}

/// <summary>
/// Indicate that an additional search criteria exists that can be
/// set in the Asset Search request and used in the Asset Search output.
/// </summary>
public interface IAssetSearchInput
{
    /// <summary>
    /// ActionId of RequestType.Search only used if ActionIdRequired, otherwise
    /// API and Configuration uses current dispatch
    /// </summary>
    int ActionId { get; set; }
    
    /// <summary>
    /// If a CustomProperty is configured for RequestType.Search
    /// </summary>
    List<CustomProperty> CustomProperties { get; set; }
    
    /// <summary>
    /// Indicate that Cylinders in Containers are included
    /// </summary>
    bool IncludeContainerChildren { get; set; }
    
    /// <summary>
    /// Indicate if this is a nested Container so Parent information is included.
    /// </summary>
    bool IncludeContainerParent { get; set; }
    
    /// <summary>
    /// Include all Custom Properties for returned Assets
    /// </summary>
    bool IncludeAllCustomProperties { get; set; }
    
    /// <summary>
    /// Include reservation information for returned Assets.
    /// </summary>
    bool IncludeAssetReservationInfo { get; set; }
    
    bool IncludeAssetAlerts { get; set; }
    
    /// <summary>
    /// True if the search is made for a delivery.
    /// </summary>
    bool IsDeliver { get; set; }
    
    /// <summary>
    /// True if packed assets should be included.  If a Container is scanned will get all the cylinders in it.
    /// </summary>
    bool IncludePackedAssets { get; set; }
    
    /// <summary>
    /// Include the Owner Flag information for order items.
    /// </summary>
    bool IncludeOrderItemOwnerFlag { get; set; }
    
    /// <summary>
    /// ProductCode of RequestType.Search only used if ProductCodeRequired otherwise
    /// API and Configuration uses current dispatch
    /// </summary>
    Models.References.ProductCodeReference ProductCode { get; set; }
    
    /// <summary>
    /// String indicating Application version -- used in API for business rule determination.
    /// </summary>
    string AppVersion { get; set; }
}

/// <summary>
/// Interface for requests that carry CustomAssetProperty values.
/// </summary>
public interface ICustomAssetPropertyRequest
{
    /// <summary>
    /// Effective custom values for asset in current operation.
    /// </summary>
    List<CustomAssetProperty> CustomProperties { get; set; }
}

/// <summary>
/// Interface for things sent to update CustomProperties for an asset or anything else
/// where we are accepting CustomProperties in requests.
/// </summary>
public interface ICustomPropertyRequest
{
    /// <summary>
    /// Property that needs set or updated.
    /// </summary>
    List<CustomProperty> CustomProperties { get; set; }
}

/// <summary>
/// Interface for a generic resource ID that needs to be passed in many formats as IN or OUT
/// of other requested formats.
/// </summary>
public interface IResourceIdAlternatives
{
    /// <summary>
    /// Identity for resource using the system's unique identifier if available.
    /// </summary>
    int TId { get; set; }
    
    /// <summary>
    /// Identity for resource using the manual identifier if needed.
    /// </summary>
    string MId { get; set; }
}

/// <summary>
/// The numbers here do not line up with ActivityType. 0 and 1 match by name, but 2 is Maintenance
/// here and AccountingAdjustment there. SortContainerTypes puts BranchTransfer at 3 and Maintenance
/// at 4. Convert between these enums by name, not by cast.
/// </summary>
public enum OrderType
{
    /// <summary>
    /// This is the zero member, so an order type left unset reads as CustomerDelivery.
    /// </summary>
    CustomerDelivery = 0,
    
    BranchTransfer = 1,
    
    Maintenance = 2
}

/// <summary>
/// Indicates how a value was entered in a dynamic form.
/// </summary>
[DataContract]
public enum ValueEntryMethod
{
    /// <summary>
    /// No way of knowing how the value was entered, or not set
    /// </summary>
    Unknown = 0,
    
    /// <summary>
    /// Manually entered by the user
    /// </summary>
    Manual = 1,
    
    /// <summary>
    /// Some type of barcode or data scan occurred to determine the value
    /// </summary>
    Scanned = 2
}
