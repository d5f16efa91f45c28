/*
 * Template for factor-based converters. Convert first asks the subclass whether the source id is
 * acceptable and throws ArgumentException if not, then hands the arithmetic to
 * CalculateConvertedValue.
 */
namespace TelviNix.Mobile.Core.UnitOfMeasureConversion;

public abstract class UnitOfMeasureConverter : IUnitOfMeasureConverter
{
	public virtual decimal Convert(int unitOfMeasureIdToConvert, decimal valueToConvert)
	{
        if (!IsUnitOfMeasureIdToConvertValid(unitOfMeasureIdToConvert))
        {
            throw new ArgumentException("The ID of the unit of measure to convert is not valid for the factor.", nameof(valueToConvert));
        }

        return CalculateConvertedValue(unitOfMeasureIdToConvert, valueToConvert);
    }

    protected abstract decimal CalculateConvertedValue(int unitOfMeasureIdToConvert, decimal valueToConvert);

    protected abstract bool IsUnitOfMeasureIdToConvertValid(int unitOfMeasureIdToConvert);
}
