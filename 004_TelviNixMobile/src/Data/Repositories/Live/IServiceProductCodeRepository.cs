/*
 * Reads service product codes one at a time, in id batches, by name, by free-text search, or as a
 * total count.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;

public interface IServiceProductCodeRepository
{
    ServiceProductCode Get(int id);
    IEnumerable<ServiceProductCode> GetMany(IEnumerable<int> ids);
    /// <summary>
    /// Unlike the hard-good repository, this one also offers a lookup by exact name.
    /// </summary>
    ServiceProductCode GetByName(string serviceProductCodeName);
    IEnumerable<ServiceProductCode> SearchServiceProductCodes(string input);
    IEnumerable<ServiceProductCode> Search(IEnumerable<int> ids);
    int CountServiceProductCodes();
}
