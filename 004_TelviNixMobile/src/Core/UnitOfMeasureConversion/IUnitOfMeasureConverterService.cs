using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.UnitOfMeasureConversion;

/// <summary>
/// Choose ConvertValueToDifferentUnitOfMeasure when a value is always needed. Choose TryConvert
/// when a missing ratio must leave the value alone.
/// </summary>
public interface IUnitOfMeasureConverterService
{
    /// <summary>
    /// Convert Measurement value from one UOM to another.
    /// Returns 'converted' value even if no conversion ratio exists.
    /// </summary>
    /// <returns>converted value</returns>
    decimal ConvertValueToDifferentUnitOfMeasure(int fromUnitOfMeasureId, decimal valueToConvert, int toUnitOfMeasureId);

    /// <summary>
    /// Convert Measurement value from one UOM to another.
    /// Does not attempt to convert when no UomRatio exists.
    /// </summary>
    /// <returns>True when value was converted, else False</returns>
    bool TryConvert(int fromUnitOfMeasureId, int toUnitOfMeasureId, decimal valueToConvert, out decimal resultingValue);

    /// <summary>
    /// Convert Measurement to another UOM.
    /// Returns new object with converted measurement value.
    /// </summary>
    /// <returns>converted measurement</returns>
    Measurement ConvertMeasurementToDifferentUnitOfMeasure(Measurement fromMeasurement, UnitOfMeasure toUnitOfMeasure);
}
