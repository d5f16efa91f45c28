/*
 * Reference to a customer by TId, MId and name, with an optional parent of the same type.
 * DisplayName falls back from Name to MId to a localized placeholder.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Core.ApiResults;

public class CustomerReference
{
    public int TId { get; set; }
    public string? MId { get; set; }
    public string? Name { get; set; }

    public CustomerReference? Parent { get; set; }

    /// <summary>
    /// Left out of Newtonsoft.Json output because it is derived from Name and MId. For example, an
    /// empty Name with MId "C12" yields "C12".
    /// </summary>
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
