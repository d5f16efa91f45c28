/*
 * Owner flag row plus a product search list; the owner flag can be hidden.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectOwnerFlagAndProductComponentAdapter
{
    ISearchableRowComponentAdapter OwnerFlagRow { get; }
    ISearchableListComponentAdapter ProductSearch { get; }
    void HideOwnerFlag();
}
