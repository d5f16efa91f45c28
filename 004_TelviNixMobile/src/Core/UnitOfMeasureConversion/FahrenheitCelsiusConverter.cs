/*
 * Converts between two fixed unit ids with the Fahrenheit–Celsius formula and rounds to two
 * decimal places. The factory creates it by type name when a factor names it as its converter
 * type.
 */
namespace TelviNix.Mobile.Core.UnitOfMeasureConversion;

public class FahrenheitCelsiusConverter : UnitOfMeasureConverter
{
    const int fUnitOfMeasureId = 1;
    const int cUnitOfMeasureId = 2;
    const decimal fcConversionRatio = 1.8m;
    /// <summary>
    /// Reciprocal of 1.8, used for the Fahrenheit-to-Celsius direction.
    /// </summary>
    const decimal cfConversionRatio = 0.5555555555555555555555555556m;
    const int fOffset = 32;

	protected override decimal CalculateConvertedValue(int unitOfMeasureIdToConvert, decimal valueToConvert)
	{
        // Id 1 is treated as Fahrenheit, so 212 gives 0.5555…×180 = 100.00. The other valid id, 2,
        // goes the other way, so 100 gives 1.8×100+32 = 212.00.
        return unitOfMeasureIdToConvert == fUnitOfMeasureId
            ? Math.Round(cfConversionRatio * (valueToConvert - fOffset), 2, MidpointRounding.AwayFromZero)
            : Math.Round((fcConversionRatio * valueToConvert) + fOffset, 2, MidpointRounding.AwayFromZero);
	}
    protected override bool IsUnitOfMeasureIdToConvertValid(int unitOfMeasureIdToConvert)
    {
        return unitOfMeasureIdToConvert == fUnitOfMeasureId || unitOfMeasureIdToConvert == cUnitOfMeasureId;
    }
}
