using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models;

/// <summary>
/// An interface to note request properties specific to an AddNewRecord request.
/// </summary>
public interface IAddNewRecordRequest : IRecordCreationRequest
{
    /// <summary>
    /// A location at which to record an entry along with the time stamp.
    /// </summary>
    ExistingLocationIdentity Location { get; set; }
}
