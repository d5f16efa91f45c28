/*
 * Selector for a custom asset info option that exposes a single searchable reason row.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectCustomAssetInfoTypeOptionAdapter : IActionAdapter
{
    ISearchableRowComponentAdapter ReasonRow { get; }
}
