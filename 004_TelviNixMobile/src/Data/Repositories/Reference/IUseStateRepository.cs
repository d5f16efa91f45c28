/*
 * Reads use states one at a time by id, or all together.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface IUseStateRepository
{
    UseState Get(int id);
    IEnumerable<UseState> GetAll();
}
