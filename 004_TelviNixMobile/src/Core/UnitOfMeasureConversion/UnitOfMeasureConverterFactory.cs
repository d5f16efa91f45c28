/*
 * Chooses a converter for a source/target unit pair from stored conversion factors. Create tries
 * three cases in order: the same-unit case, a single factor linking both units, and a two-step
 * path through the reference unit of the source's unit type. It returns null whenever a step finds
 * nothing. Factors are loaded from the repository once and cached on the instance, while units and
 * unit types are fetched on demand. BuildConverter turns each chosen factor into either a
 * SimpleConverter or the converter class the factor names.
 */
using TelviNix.Mobile.Data;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using static System.Activator;

namespace TelviNix.Mobile.Core.UnitOfMeasureConversion;

public class UnitOfMeasureConverterFactory : IUnitOfMeasureConverterFactory
{
    private readonly UnitOfMeasureConversionFactorRepository factorRepository;
    private readonly UnitOfMeasureTypeRepository typeRepository;
    private readonly UnitOfMeasureRepository uomRepository;
    /// <summary>
    /// Filled on the first GetFactors call and never refreshed, so this instance does not see
    /// factors stored later.
    /// </summary>
    private List<UnitOfMeasureConversionFactor> factors;

    public UnitOfMeasureConverterFactory(UnitOfMeasureConversionFactorRepository factorRepository, UnitOfMeasureTypeRepository typeRepository, UnitOfMeasureRepository uomRepository)
    {
        this.factorRepository = factorRepository;
        this.typeRepository = typeRepository;
        this.uomRepository = uomRepository;
    }

    public IUnitOfMeasureConverter Create(int sourceUnitOfMeasureId, int targetUnitOfMeasureId)
    {
        // Ids of zero or below yield null, which the service treats as no conversion.
        if (!UnitIdsAreValid(sourceUnitOfMeasureId, targetUnitOfMeasureId)) { return null; }
        if (sourceUnitOfMeasureId == targetUnitOfMeasureId) { return new OneToOneConverter(); }

        var expectedFactor = GetFactor(sourceUnitOfMeasureId, targetUnitOfMeasureId);
        if (expectedFactor != null) { return BuildConverter(expectedFactor); }

        // With no direct factor, the route goes through the reference unit: A to C through
        // reference R needs an A–R factor and an R–C factor.
        var referenceUoM = GetReferenceUnitOfMeasure(sourceUnitOfMeasureId);
        if (referenceUoM == null) { return null; }

        var toReferenceFactor = GetFactor(sourceUnitOfMeasureId, referenceUoM.Id);
        if (toReferenceFactor == null) { return null; }

        var toTargetFactor = GetFactor(referenceUoM.Id, targetUnitOfMeasureId);
        if (toTargetFactor == null) { return null; }

        var toReferenceConverter = BuildConverter(toReferenceFactor);
        var toTargetConverter = BuildConverter(toTargetFactor);

        return new ComplexConverter(toReferenceConverter, toTargetConverter, referenceUoM);
    }

    private static IUnitOfMeasureConverter BuildConverter(UnitOfMeasureConversionFactor factor)
    {
        // A factor without a converter type name gets the plain multiply/divide converter.
        if (factor.ConverterType.DoesNotHaveValue())
        {
            return new SimpleConverter(factor);
        }

        // Type.GetType with a name that is not assembly-qualified only searches the calling
        // assembly and the core library.
        var typeToCreate = Type.GetType(factor.ConverterType);
        if (typeToCreate == null)
        {
            throw new InvalidOperationException("The converter type could not be found in the executing assembly. Factor: " + factor);
        }

        // Activator needs a public parameterless constructor. A type that does not implement
        // IUnitOfMeasureConverter yields null here.
        return CreateInstance(typeToCreate) as IUnitOfMeasureConverter;
    }

    /// <summary>
    /// Finds the first factor that involves the unit, then reads the unit type of that factor's X
    /// unit, which may be the given unit or its partner. It returns that type's reference unit, and
    /// any failed lookup gives null.
    /// </summary>
    private UnitOfMeasure GetReferenceUnitOfMeasure(int unitOfMeasureId)
    {
        var factor = GetFactors().FirstOrDefault(f => f.UnitOfMeasureXId == unitOfMeasureId || f.UnitOfMeasureYId == unitOfMeasureId);
        if (factor == null) { return null; }

        var unitOfMeasure = uomRepository.Get(factor.UnitOfMeasureXId);
        if (unitOfMeasure == null) { return null; }

        var uomType = typeRepository.Get(unitOfMeasure.TypeId);
        if (uomType == null) { return null; }

        return uomRepository.Get(uomType.ReferenceUnitOfMeasureId);
    }

    private UnitOfMeasureConversionFactor GetFactor(int sourceUnitId, int targetUnitId) => GetFactors().FirstOrDefault(f => f.CanConvert(sourceUnitId, targetUnitId));
    /// <summary>
    /// The first call loads and stores the full list; later calls reuse it.
    /// </summary>
    private IEnumerable<UnitOfMeasureConversionFactor> GetFactors() => factors ?? (factors = factorRepository.GetAll().ToList());
    private bool UnitIdsAreValid(int sourceUnitOfMeasureId, int targetUnitOfMeasureId) => sourceUnitOfMeasureId > 0 && targetUnitOfMeasureId > 0;
}
