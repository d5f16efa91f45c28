using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models;

/// <summary>
/// Shared values on requests to the REST API that create records
/// with time stamps.
/// </summary>
public interface IRecordCreationRequest
{
    /// <summary>
    /// The time that the user started the entry.  This should be earlier than
    /// the UserEntryEndDate specified.
    /// </summary>
    DateTime UserEntryStartDate { get; set; }

    /// <summary>
    /// This specifies the time that the entry ended without being canceled and with requested information
    /// saved to the disk.
    /// </summary>
    DateTime UserEntryEndDate { get; set; }

    /// <summary>
    /// Array of entries to be added to the form as CustomDynamicRecordProperties
    /// </summary>
    DynamicFormEntry[] DynamicFormEntries { get; set; }

    /// <summary>
    /// Geolocations recorded for the entry.
    /// </summary>
    Geolocation[] Geolocations { get; set; }
}
