using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A tag to check against the temporary tag ranges, with the temporary tag types the action
/// accepts.
/// </summary>
public class TemporaryTagEntry
{
    public string TagValue { get; set; }

    public List<TemporaryTagType> AllowedTypes { get; set; }
}
