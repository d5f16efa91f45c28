namespace TelviNix.RestApi.Interface.Models;

/// <summary>
/// Interface to identify and keep custom property name and value together.  Should not be used for CustomAssetProperty, CustomRecordProperty, nor CustomMaintenanceAssetProperty
/// because those all have slightly different stored values.
/// </summary>
public interface IItemCustomProperty
{
    /// <summary>
    /// Table Id of the custom property data that correlates to a 
    /// value in the Reference Data for LookupProperty.
    /// </summary>
    int PropertyTypeTId { get; set; }

    /// <summary>
    /// The value for the custom property
    /// </summary>
    string Value { get; set; }
}
