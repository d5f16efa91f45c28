/*
 * Front end for unit conversion: each call asks the factory for a converter for the unit pair and
 * applies it to the value. When no converter exists, the value comes back unchanged, and
 * TryConvert reports this through its return value.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.UnitOfMeasureConversion;

public class UnitOfMeasureConverterService : IUnitOfMeasureConverterService
{
    private readonly IUnitOfMeasureConverterFactory converterFactory;

    public UnitOfMeasureConverterService(IUnitOfMeasureConverterFactory converterFactory)
    {
        this.converterFactory = converterFactory;
    }

    public decimal ConvertValueToDifferentUnitOfMeasure(int fromUnitOfMeasureId, decimal valueToConvert, int toUnitOfMeasureId)
    {
        var converter = converterFactory.Create(fromUnitOfMeasureId, toUnitOfMeasureId);

        // Without a converter the input comes back as is, unrounded. With one, the call may still
        // throw if the converter rejects the source id.
        return converter is not null
            ? converter.Convert(fromUnitOfMeasureId, valueToConvert)
            : valueToConvert;
    }

    public bool TryConvert(int fromUnitOfMeasureId, int toUnitOfMeasureId, decimal valueToConvert, out decimal resultingValue)
    {
        // Preset so that callers get the original value when false is returned.
        resultingValue = valueToConvert;

        var converter = converterFactory.Create(fromUnitOfMeasureId, toUnitOfMeasureId);

        if (converter is not null)
        {
            resultingValue = converter.Convert(fromUnitOfMeasureId, valueToConvert);
            return true;
        }

        return false;
    }

    public Measurement ConvertMeasurementToDifferentUnitOfMeasure(Measurement fromMeasurement, UnitOfMeasure toUnitOfMeasure)
    {
        var isConverted = TryConvert(fromMeasurement.UnitOfMeasure.Id, toUnitOfMeasure.Id, fromMeasurement.Value, out var convertedValue);

        // The unit is switched only when conversion succeeded, which keeps the value and its unit
        // consistent.
        return new Measurement
        {
            UnitOfMeasure = isConverted ? toUnitOfMeasure : fromMeasurement.UnitOfMeasure,
            Value = convertedValue
        };
    }
}
