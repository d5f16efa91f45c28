/*
 * Finds the receipt logo for a given location id.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public interface IReceiptLogoRepository
    {
        ReceiptLogo GetForLocation(int locationId);
    }
}
