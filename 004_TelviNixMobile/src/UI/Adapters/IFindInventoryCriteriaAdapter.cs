/*
 * Gives inventory search criteria logic two searchable rows and a write-only instruction text.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IFindInventoryCriteriaAdapter : IActionAdapter
{
    ISearchableRowComponentAdapter ProductCodeSearch { get; }
    ISearchableRowComponentAdapter LocationSearch { get; }
    string Instruction { set; }
}
