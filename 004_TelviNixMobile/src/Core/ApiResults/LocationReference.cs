/*
 * Reference to a location by TId, MId and name. DisplayName prefers Name, then MId, then a
 * localized "not available" string, and is excluded from JSON.
 */
using TelviNix.Mobile.Extensions;
using Newtonsoft.Json;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Core.ApiResults;

public class LocationReference
{
    public int TId { get; set; }
    public string? MId { get; set; }
    public string? Name { get; set; }

    [JsonIgnore]
    public string DisplayName
    {
        get
        {
            if (Name.HasValue())
            {
                return Name;
            }

            if (MId.HasValue())
            {
                return MId!;
            }

            return LocalizableStrings.LocationNotAvailable;
        }
    }
}
