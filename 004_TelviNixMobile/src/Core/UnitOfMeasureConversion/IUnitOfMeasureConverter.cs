/*
 * Declares one conversion of a decimal value, keyed by a unit-of-measure id.
 */
namespace TelviNix.Mobile.Core.UnitOfMeasureConversion;

public interface IUnitOfMeasureConverter
{
    decimal Convert(int unitOfMeasureIdToConvert, decimal valueToConvert);
}
