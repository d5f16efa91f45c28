/*
 * A rack info component made of a rack search row and an asset family search row.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterRackInfoComponentAdapter
    {
        ISearchableRowComponentAdapter RackSearch { get; }

        ISearchableRowComponentAdapter AssetFamilySearch { get; }
    }
}
