/*
 * Reads custom asset info types and checks existence for one id, or for a whole set of ids.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface ICustomAssetInfoTypeRepository
{
    bool Exists(int id);
    bool DoesNotExist(int id);
    CustomAssetInfoType Get(int id);
    IEnumerable<CustomAssetInfoType> GetAll();
    bool AllExist(params int[] typeIds);
}
