/*
 * Reads ownerships by id, id batch, search text or in full, and counts them within an id set.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface IOwnershipRepository
{
    Ownership Get(int id);
    int CountOwnerships(IEnumerable<int> limitToIds);
    IEnumerable<Ownership> SearchOwnerships(string input);
    IEnumerable<Ownership> GetMany(IEnumerable<int> ids);
    IEnumerable<Ownership> GetAll();
}
