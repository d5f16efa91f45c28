/*
 * Returns all custom asset info type sub-action records.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface ICustomAssetInfoTypeSubActionRepository
{
    IEnumerable<CustomAssetInfoTypeSubAction> GetAll();
}
