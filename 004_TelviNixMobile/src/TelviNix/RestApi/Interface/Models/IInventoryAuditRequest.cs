namespace TelviNix.RestApi.Interface.Models;

/// <summary>
/// General properties shared between inventory audit requests
/// to indicate which part of the inventory is checked.
/// </summary>
public interface IInventoryAuditRequest
{
    /// <summary>
    /// Indicates which location should should be checked.
    /// </summary>
    int LocationTId { get; set; }
    
    /// <summary>
    /// Indicates the usestate to be checked.
    /// </summary>
    int UseStateTId { get; set; }
    
    /// <summary>
    /// Asset Family Table Id to filter down the available lot.
    /// </summary>
    int? AssetFamilyTId { get; set; }
    
    /// <summary>
    /// Asset Family Collection Table Id to filter down the available lot.
    /// </summary>
    int? AssetFamilyCollectionTId { get; set; }
}
