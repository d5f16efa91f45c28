/*
 * Maps unit-of-measure conversion factor rows from the reference database to
 * UnitOfMeasureConversionFactor models. The two unit ids, the converter type and the X-to-Y factor
 * are copied as stored.
 */
using System.Linq.Expressions;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class UnitOfMeasureConversionFactorRepository(IDatabaseManager databaseManager)
        : BaseRepository<UnitOfMeasureConversionFactorTable, UnitOfMeasureConversionFactor>(
            DatabaseType.Reference, databaseManager)
    {
        /// <summary>
        /// No inverse factor is derived here; the model holds only the X-to-Y direction.
        /// </summary>
        protected override UnitOfMeasureConversionFactor ConvertToModel(UnitOfMeasureConversionFactorTable table)
        {
            return new UnitOfMeasureConversionFactor
            {
                Id = table.Id,
                ConverterType = table.ConverterType,
                UnitOfMeasureXId = table.UnitOfMeasureXId,
                UnitOfMeasureYId = table.UnitOfMeasureYId,
                XtoYFactor = table.XtoYFactor
            };
        }
    }
}
