/*
 * Builds a converter for one source and one target unit-of-measure id; the returned converter's
 * Convert then applies to values.
 */
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Core.UnitOfMeasureConversion;

public interface IUnitOfMeasureConverterFactory
{
    IUnitOfMeasureConverter Create(int sourceUnitOfMeasureId, int targetUnitOfMeasureId);
}
