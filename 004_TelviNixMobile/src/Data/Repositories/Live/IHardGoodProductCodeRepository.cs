/*
 * Reads hard-good product codes one at a time, in id batches, by free-text search, or as a total
 * count.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;

public interface IHardGoodProductCodeRepository
{
    HardGoodProductCode Get(int id);
    IEnumerable<HardGoodProductCode> GetMany(IEnumerable<int> ids);
    IEnumerable<HardGoodProductCode> SearchHardGoodProductCodes(string input);
    IEnumerable<HardGoodProductCode> Search(IEnumerable<int> ids);
    int CountHardGoodProductCodes();
}
