/*
 * Chains two converters through a shared reference unit. The value goes from the source unit into
 * the reference unit, then from the reference unit into the target. The factory builds this when
 * no single factor links the source and target directly.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.UnitOfMeasureConversion;

public class ComplexConverter : IUnitOfMeasureConverter
{
    public UnitOfMeasure ReferenceUnitOfMeasure { get; private set; }
    public IUnitOfMeasureConverter ToReferenceConverter { get; private set; }
    public IUnitOfMeasureConverter ToTargetConverter { get; private set; }

    public ComplexConverter(IUnitOfMeasureConverter toReferenceConverter, IUnitOfMeasureConverter toTargetConverter, UnitOfMeasure referenceUnitOfMeasure)
    {
        ReferenceUnitOfMeasure = referenceUnitOfMeasure;
        ToReferenceConverter = toReferenceConverter;
        ToTargetConverter = toTargetConverter;
    }

    public decimal Convert(int unitOfMeasureIdToConvert, decimal valueToConvert)
    {
        var defaultValue = ToReferenceConverter.Convert(unitOfMeasureIdToConvert, valueToConvert);
        // The second converter gets the reference unit's id as its source. It must accept that id,
        // or its own validity check throws.
        return ToTargetConverter.Convert(ReferenceUnitOfMeasure.Id, defaultValue);
    }
}
