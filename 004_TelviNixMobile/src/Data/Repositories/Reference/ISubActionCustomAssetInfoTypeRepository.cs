/*
 * Reads sub-action custom asset info type records by id, by sub-action, or all, and checks that a
 * set of ids all exist.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface ISubActionCustomAssetInfoTypeRepository
{
    SubActionCustomAssetInfoType Get(int id);
    IEnumerable<SubActionCustomAssetInfoType> GetAll();
    IEnumerable<SubActionCustomAssetInfoType> GetBySubActionId(int subActionId);
    bool AllExist(params int[] ids);
}
