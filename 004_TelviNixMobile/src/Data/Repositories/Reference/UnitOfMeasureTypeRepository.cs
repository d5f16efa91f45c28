/*
 * Reads unit-of-measure types by id from the reference database, not the live one.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class UnitOfMeasureTypeRepository : BaseRepository<UnitOfMeasureTypeTable, UnitOfMeasureType>
    {
        public UnitOfMeasureTypeRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
        }

        /// <summary>
        /// Single-item lookup on Id.
        /// </summary>
        public UnitOfMeasureType Get(int id)
        {
            return GetSingleItemAsModel(uomt => uomt.Id == id);
        }

        /// <summary>
        /// Keeps ReferenceUnitOfMeasureId, the id of the type's reference unit.
        /// </summary>
        protected override UnitOfMeasureType ConvertToModel(UnitOfMeasureTypeTable table)
        {
            return new UnitOfMeasureType
            {
                Id = table.Id,
                Name = table.Name,
                ReferenceUnitOfMeasureId = table.ReferenceUnitOfMeasureId
            };
        }
    }
}
