/*
 * Looks up product codes, ownerships and holders by id, and lists the use-state ids allowed for an
 * action.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Services;

public interface IDataCache
{
    List<int> GetAllowedUseStatesForAction(int actionId);
    ProductCode GetProductCode(int productCodeId);
    Ownership GetOwnership(int ownershipId);
    Holder GetHolder(int holderId);
}
