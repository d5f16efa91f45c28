/*
 * Reads custom asset info options, either all of them or those for one type id.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface ICustomAssetInfoOptionsRepository
{
    List<CustomAssetInfoOption> GetOptionsByTypeId(int typeId);
    IEnumerable<CustomAssetInfoOption> GetAll();
}
