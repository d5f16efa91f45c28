/*
 * Queries units of measure in the reference database by id, by one type id or several, or as the
 * default unit of a type, and maps each row to a UnitOfMeasure.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class UnitOfMeasureRepository(IDatabaseManager databaseManager)
        : BaseRepository<UnitOfMeasureTable, UnitOfMeasure>(DatabaseType.Reference, databaseManager),
            IUnitOfMeasureRepository
    {
        public UnitOfMeasure Get(int id)
        {
            return GetSingleItemAsModel(uom => uom.Id == id);
        }

        public List<UnitOfMeasure> GetAllByType(int typeId)
        {
            // ToList runs the query immediately, so the caller receives a materialized list.
            return GetListAsModels(uom => uom.TypeId == typeId).ToList();
        }

        public List<UnitOfMeasure> GetAllByTypes(int[] type)
        {
            // The array is copied into a list, which the predicate below uses for Contains; an
            // empty array matches no units.
            var typeIds =
                type.Select(t => t).ToList();

            return GetListAsModels(uom => typeIds.Contains(uom.TypeId)).ToList();
        }

        protected override UnitOfMeasure ConvertToModel(UnitOfMeasureTable table)
        {
            return new UnitOfMeasure
            {
                Id = table.Id,
                Code = table.Code,
                TypeId = table.TypeId,
                Name = table.Name,
                IsDefault = table.IsDefault
            };
        }

        public virtual UnitOfMeasure GetDefaultUnitOfMeasure(int typeId)
        {
            // Both conditions must hold, so a default unit belonging to another type is never
            // returned. The method is virtual, so a subclass can change how the default is chosen.
            return GetSingleItemAsModel(uom => uom.IsDefault && uom.TypeId == typeId);
        }
    }
}
