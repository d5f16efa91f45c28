/*
 * Reads asset families by id, or all those matching a product code.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;

public interface IAssetFamilyRepository
{
    AssetFamily Get(int id);
    IEnumerable<AssetFamily> GetByProductCode(ProductCode productCode);
}
