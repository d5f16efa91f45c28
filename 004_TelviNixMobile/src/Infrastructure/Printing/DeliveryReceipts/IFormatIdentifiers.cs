/*
 * Contract that turns asset entries, a width and a maximum identifier length into one string.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts
{
    public interface IFormatIdentifiers
    {
        string GetItemIdentifiers(AssetEntryBase[] assets, int width, int maxIdentifierLength);
    }
}
