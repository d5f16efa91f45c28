/*
 * Validates an asset being added to a pack against the pack's working pressure. This runs only
 * when the device configuration asks for it and the working pressure custom asset info type
 * exists. It resolves the pressures of the pack's primary asset and of the proposed asset, and
 * converts the asset's value to the pack's unit when both have units. Both values are then rounded
 * to two decimals before they are compared. Dependencies come from the IoC container, and the
 * device configuration is captured once at construction.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Resolvers;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications 
{
    public class IsPackedAssetWorkingPressureValidSpecification : ISpecification<EnteredAssetData>
    {
        private readonly IPackAction action;
        private readonly ICustomAssetInfoTypeRepository customAssetInfoTypeRepository;
        private readonly DeviceConfig deviceConfig;
        private readonly Core.UnitOfMeasureConversion.IUnitOfMeasureConverterService unitOfMeasureConverterService;
        private readonly IWorkingPressureResolver workingPressureResolver;

        public IsPackedAssetWorkingPressureValidSpecification(IPackAction action)
        {
            this.action = action;
            this.customAssetInfoTypeRepository = IoC.Resolve<ICustomAssetInfoTypeRepository>();
            this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            this.unitOfMeasureConverterService = IoC.Resolve<UnitOfMeasureConversion.IUnitOfMeasureConverterService>();
            this.workingPressureResolver = IoC.Resolve<IWorkingPressureResolver>();
        }

        public ValidationResult IsSatisfiedBy(EnteredAssetData packedAssetData)
        {
            // Either switch being off makes every asset valid without resolving any pressure.
            if (!deviceConfig.ValidateAssetWorkingPressureAgainstPack || this.customAssetInfoTypeRepository.DoesNotExist(CustomAssetInfoTypeIds.WorkingPressure))
            {
                return ValidationResult.Valid();
            }
            
            // The primary pressure is resolved with validateValue false, while the proposed
            // asset's pressure uses the resolver's default.
            var primaryPressure = workingPressureResolver.GetWorkingPressure(action, action.PrimaryAsset, action.AssetFamily, validateValue:false);
            
            var assetPressure = workingPressureResolver.GetWorkingPressure(action, packedAssetData.ProposedAsset, action.AssetFamily);

            // Conversion runs before the null checks because it returns the asset pressure
            // unchanged when either side is null or has no unit.
            var convertedAssetPressure = ConvertAssetPressureIfNecessary(primaryPressure, assetPressure);

            bool primaryPressureSet = primaryPressure != null;
            bool assetPressureSet = convertedAssetPressure != null;

            // Always Round to two decimals place before comparing
            if (primaryPressureSet)
            {
                // For example, 150.456 becomes 150.46, so small conversion differences do not
                // decide the comparison.
                primaryPressure.Value = Math.Round(primaryPressure.Value, 2);
            }

            if (assetPressureSet)
            {
                convertedAssetPressure.Value = Math.Round(convertedAssetPressure.Value, 2);
            }

            if (!primaryPressureSet && !assetPressureSet)
            {
                // Nothing to compare when neither asset has a pressure.
                return ValidationResult.Valid();
            }

            // Converted to a string later for the Localized error messaging
            string primaryPressureString = primaryPressureSet ? primaryPressure.FormattedString : LocalizableStrings.NotSet;
            // Both sides go into one message, using the "not set" text for a missing value, so the
            // user sees both numbers.
            string assetPressureString = assetPressureSet ? convertedAssetPressure.FormattedString : LocalizableStrings.NotSet;
            var workingPressureMustBeEqualMessage =
                LocalizableStrings.WorkingPressureAssetX0MustEqualPackX1.FormatUsing(assetPressureString, primaryPressureString); 

            // if one is set but the other is not then invalid
            if (primaryPressureSet != assetPressureSet)
            {
                // Exactly one side has a pressure.
                return ValidationResult.Invalid(workingPressureMustBeEqualMessage);
            }
            
            // if both are set but the units of measure are not equal then invalid
            var primaryUomIsSet = primaryPressure.UnitOfMeasure?.Id != null;
            var convertedAssetPressureuomIsSet = convertedAssetPressure.UnitOfMeasure?.Id != null;

            // If the values dont match or the asset pressure is less than the primary pressure then invalid
            if (primaryUomIsSet != convertedAssetPressureuomIsSet || convertedAssetPressure.Value < primaryPressure.Value)
            {
                // Invalid when only one side has a unit, or when the asset's value is below the
                // pack's. A higher value passes, so with a pack of 200, 199.99 fails and 250
                // passes.
                return ValidationResult.Invalid(workingPressureMustBeEqualMessage);
            }

            return ValidationResult.Valid();
        }
        
        private Measurement ConvertAssetPressureIfNecessary(Measurement packPressure, Measurement assetPressure)
        {
            // Returns the asset pressure as is, possibly null, when either side lacks a unit.
            if (assetPressure?.UnitOfMeasure == null || packPressure?.UnitOfMeasure == null)
            {
                return assetPressure;
            }
            
            // don't convert if the userDefined unit is already stored in the database unit
            if (assetPressure.UnitOfMeasure.Id == packPressure.UnitOfMeasure.Id)
            {
                return assetPressure;
            }

            // Gives the asset's pressure in the pack's unit, so the value comparison is like for
            // like.
            return this.unitOfMeasureConverterService.ConvertMeasurementToDifferentUnitOfMeasure(assetPressure, packPressure.UnitOfMeasure);
        }
    }
}
