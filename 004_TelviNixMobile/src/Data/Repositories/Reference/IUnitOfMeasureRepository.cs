/*
 * Reads a unit of measure by id, or the default one for a type id.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface IUnitOfMeasureRepository
{
    UnitOfMeasure GetDefaultUnitOfMeasure(int typeId);
    UnitOfMeasure Get(int id);
}
