/*
 * Reads custom info values for an item under one or several type ids, and writes one value for an
 * item and type pair.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface ICustomInfoRepository
{
    IEnumerable<CustomInfo> GetByItemIdAndTypeId(int itemId, int typeId);
    IEnumerable<CustomInfo> GetByItemIdAndTypeIds(int itemId, int[] typeIds);
    void SetValue(int itemId, int typeId, string value);
}
