/*
 * Used for same-unit conversions; it ignores the id and only rounds to two places, so 3.455
 * becomes 3.46.
 */
namespace TelviNix.Mobile.Core.UnitOfMeasureConversion;

public class OneToOneConverter : IUnitOfMeasureConverter
{
    public decimal Convert(int unitOfMeasureIdToConvert, decimal valueToConvert)
    {
        return Math.Round(valueToConvert, 2, MidpointRounding.AwayFromZero);
    }
}
