/*
 * Applies one stored conversion factor in either direction, rounding to two places. It multiplies
 * when converting from the factor's X unit and divides otherwise.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.UnitOfMeasureConversion;

public class SimpleConverter : UnitOfMeasureConverter
{
    public UnitOfMeasureConversionFactor Factor { get; private set; }

    public SimpleConverter(UnitOfMeasureConversionFactor factor)
    {
        Factor = factor;
    }

	protected override decimal CalculateConvertedValue(int unitOfMeasureIdToConvert, decimal valueToConvert)
    {
        var factor = Factor.XtoYFactor.GetValueOrDefault();
        // Any id other than X gets here only after IsValidSource accepted it, and is treated as
        // the Y unit. With a factor of 2.5, 4 from X gives 10.00 and 4 from Y gives 1.60.
        var convertedValue = Factor.UnitOfMeasureXId == unitOfMeasureIdToConvert
            ? valueToConvert * factor
            : valueToConvert / factor;

        return Math.Round(convertedValue, 2, MidpointRounding.AwayFromZero);
    }

    protected override bool IsUnitOfMeasureIdToConvertValid(int unitOfMeasureIdToConvert)
    {
        return Factor.IsValidSource(unitOfMeasureIdToConvert);
    }
}
