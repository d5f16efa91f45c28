/*
 * Works out an asset's working pressure for an action. The value is raised by an overfill factor
 * when the asset has a plus stamp and neither its asset type nor its asset family is marked to
 * ignore that stamp. The recorded measurement comes from the custom asset info resolver, and the
 * exception flags come from custom info records looked up by asset type id or family id.
 * Dependencies are resolved from the container at construction, and the default pressure unit is
 * fetched on first use and then cached.
 */
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Models.Resolvers;

public class WorkingPressureResolver : IWorkingPressureResolver
{
    /// <summary>
    /// Applied as a multiplier, so a recorded 200 becomes 220.0 when overfill applies.
    /// </summary>
    private const decimal OverfillFactor = 1.1m;

    private readonly CustomAssetInfoResolver customAssetInfoResolver;
    private readonly UnitOfMeasureRepository unitOfMeasureRepository;
    private readonly CustomInfoRepository customInfoRepository;
    private readonly AssetFamilyRepository assetFamilyRepository;

    private UnitOfMeasure defaultPressureUnitOfMeasure;

    public WorkingPressureResolver()
    {
        customAssetInfoResolver = IoC.Resolve<CustomAssetInfoResolver>();
        customInfoRepository = IoC.Resolve<CustomInfoRepository>();
        assetFamilyRepository = IoC.Resolve<AssetFamilyRepository>();
        unitOfMeasureRepository = IoC.Resolve<UnitOfMeasureRepository>();
    }

    /// <summary>
    /// Returns null when no working pressure is recorded; otherwise the value is overfill-adjusted
    /// and falls back to the default pressure unit. shouldUseBaseValue returns the recorded value
    /// without the overfill increase; validateValue treats a value not above zero as not recorded.
    /// </summary>
    public Measurement GetWorkingPressure(
        IAction action,
        AssetEntry assetEntry,
        AssetFamily assetFamily,
        bool ignoreDynamicFormValues = false,
        bool shouldUseBaseValue = false,
        bool validateValue = true)
    {
        return customAssetInfoResolver
            .GetMeasurement(
                action,
                assetEntry,
                CustomAssetInfoTypeIds.WorkingPressure,
                ignoreDynamicFormValues)
            .NullOr(wp => validateValue && wp!.Value <= decimal.Zero ? null : new Measurement
            {
                Value = shouldUseBaseValue ? wp!.Value : GetOverfillAdjustedPressure(action, assetEntry, assetFamily, wp!.Value, ignoreDynamicFormValues),
                UnitOfMeasure = wp!.UnitOfMeasure ?? DefaultPressureUnitOfMeasure
            });
    }

    /// <summary>
    /// The repository is queried whenever the cached value is null, so a null result is looked up
    /// again on the next use.
    /// </summary>
    private UnitOfMeasure DefaultPressureUnitOfMeasure => defaultPressureUnitOfMeasure ??=
        unitOfMeasureRepository.GetDefaultUnitOfMeasure(UnitOfMeasureTypeIds.Pressure);

    private decimal GetOverfillAdjustedPressure(
        IAction action,
        AssetEntry assetEntry,
        AssetFamily assetFamily,
        decimal workingPressure,
        bool ignoreDynamicFormValues)
    {
        return QualifiesForOverfill(action, assetEntry, assetFamily, ignoreDynamicFormValues)
            ? workingPressure * OverfillFactor
            : workingPressure;
    }

    private bool QualifiesForOverfill(
        IAction action,
        AssetEntry assetEntry,
        AssetFamily assetFamily,
        bool ignoreDynamicFormValues)
    {
        // A missing plus-stamp value counts as false. Because && short-circuits, the exception
        // lookups run only when the stamp is true.
        return customAssetInfoResolver
                   .GetBooleanValue(action, assetEntry, CustomAssetInfoTypeIds.HasPlusStamp, ignoreDynamicFormValues)
                   .GetValueOrDefault()
               && !ShouldIgnoreOverfillQualification(assetEntry, assetFamily);
    }

    /// <summary>
    /// Returns true, which blocks overfill, when the entry or its product code is null or when
    /// either exception flag is set.
    /// </summary>
    private bool ShouldIgnoreOverfillQualification(AssetEntry assetEntry, AssetFamily assetFamily)
    {
        bool IsProductCodeAnOverfillException()
        {
            // The null-forgiving operators hold because the outer expression has already returned
            // for a null entry or product code before it calls this function.
            var assetTypeCustom = customInfoRepository.GetByItemIdAndTypeId(
                    assetEntry!.ProductCode!.AssetTypeId,
                    CustomInfo.KnownTypes.IgnorePlusForOverfillAssetType)
                .FirstOrDefault();

            // Only the first record is read, and a missing record or a missing boolean means the
            // type is not an exception.
            return assetTypeCustom?.BooleanValue.GetValueOrDefault() == true;
        }

        bool IsAssetFamilyAnOverfillException(AssetFamily family)
        {
            if (family == null)
            {
                return false;
            }

            var assetFamilyCustom = customInfoRepository.GetByItemIdAndTypeId(
                    family.Id,
                    CustomInfo.KnownTypes.IgnorePlusForOverfillAssetFamily)
                .FirstOrDefault();

            return assetFamilyCustom?.BooleanValue.GetValueOrDefault() == true;
        }

        // A family passed in is used as given; otherwise the first family found for the product
        // code is used, and when none is found the family check returns false.
        return assetEntry?.ProductCode == null
               || IsProductCodeAnOverfillException()
               || IsAssetFamilyAnOverfillException(
                   assetFamily ?? assetFamilyRepository.GetByProductCode(assetEntry.ProductCode).FirstOrDefault());
    }
}
