namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// What a search returns: a found item, an unknown value or an invalid one.
/// </summary>
public interface ISearchResult
{
}
