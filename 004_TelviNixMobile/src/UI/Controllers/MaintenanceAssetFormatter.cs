/*
 * Builds localized note strings for an asset in a maintenance action: which properties are
 * missing, whether it was stopped or removed from a lot, and which properties flag it for
 * maintenance. Instance methods use the action given to the constructor and two repositories
 * resolved from IoC at construction. The static notes read only the asset's custom asset info
 * properties. The missing-properties and flagged notes return null when there is nothing to
 * report.
 */
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers
{
    public class MaintenanceAssetFormatter
    {
        /// <summary>
        /// Serial number id, kept out of the form field lookup and shown as a fixed localized label
        /// instead.
        /// </summary>
        private const int SerialNumberFormFieldId = -140;
        private const int AssetStoppedTypeId = 390;
        private const int AssetRemovedFromLotTypeId = 333;

        private BaseAction _action;
        private readonly CustomAssetInfoTypeRepository customAssetInfoTypeRepository = null;
        private readonly FormFieldRepository formFieldRepository = null;
        public MaintenanceAssetFormatter(BaseAction action)
        {
            _action = action;
            this.customAssetInfoTypeRepository = IoC.Resolve<CustomAssetInfoTypeRepository>();
            this.formFieldRepository = IoC.Resolve<FormFieldRepository>();
        }
        public string GetMissingPropertiesNote(IActionAsset asset)
        {
            if (asset.MissingPropertyFieldIds.None())
                return null;

            // Ids with no form field are dropped, so they appear in neither the names nor the
            // required check.
            var missingPropertyTypes = asset
                .MissingPropertyFieldIds
                .Where(id => id != SerialNumberFormFieldId)
                .Select(id => formFieldRepository.GetFormFieldFor(id))
                .Where(ff => ff != null)
                .Select(ff => customAssetInfoTypeRepository.Get(ff.Config.CustomAssetInfoTypeId))
                .ToArray();

            var missingPropertyNames = missingPropertyTypes
                .Select(type => type.Name)
                .ToList();

            // The serial label goes first; ids {-140, 12} give "Serial number, " followed by the
            // type name for 12.
            if (asset.MissingPropertyFieldIds.Contains(SerialNumberFormFieldId))
                missingPropertyNames.Insert(0, LocalizableStrings.LabelSerialNumber);

            var propertyNames = string.Join(", ", missingPropertyNames);

            // Only non-serial types decide the wording: if only the serial number is missing, Any
            // over an empty array is false and the "collected" note is used.
            return missingPropertyTypes.Any(type => PropertyValueMissingOnDevice(asset, type.Id))
                ? LocalizableStrings.MissingRequiredPropertiesNoteX0.FormatUsing(propertyNames)
                : LocalizableStrings.CollectedMissingPropertiesNoteX0.FormatUsing(propertyNames);
        }
        /// <summary>
        /// A value counts as present if either the asset's stored property or the action's dynamic
        /// form supplies a non-null value.
        /// </summary>
        private bool PropertyValueMissingOnDevice(IActionAsset asset, int customAssetInfoTypeId)
        {
            var existingCustomAssetInfo = GetCustomAssetInfoFor(asset, customAssetInfoTypeId);
            var customAssetInfoValueFromDynamicFormByType = _action.GetCustomAssetInfoValueFromDynamicFormByType(customAssetInfoTypeId);

            return existingCustomAssetInfo?.Value == null && customAssetInfoValueFromDynamicFormByType == null;
        }

        private static CustomAssetInfo GetCustomAssetInfoFor(IActionAsset asset, int typeId)
        {
            // Takes the first property with the matching type id, or null if there is none.
            return asset.CustomAssetInfoProperties.FirstOrDefault(property => property.TypeId == typeId);
        }

        public static string GetStoppedAssetNote(IActionAsset asset)
        {
            return GetCustomAssetInfoFor(asset, AssetStoppedTypeId)
                .NullOr(cai => LocalizableStrings.StoppedAssetNoteX0.FormatUsing(cai.DisplayValue));
        }

        public static string GetRemovedFromLotNote(IActionAsset asset)
        {
            return GetCustomAssetInfoFor(asset, AssetRemovedFromLotTypeId)
                .NullOr(cai => LocalizableStrings.AssetRemovedFromLotNoteX0.FormatUsing(cai.DisplayValue));
        }

        public string GetFlaggedForMaintenanceNote(IActionAsset asset)
        {
            // An action with no sub-action rules can't flag anything, so the property scan is
            // skipped.
            if (_action.CustomAssetInfoTypeSubActionRulesForAction.None())
                return null;

            var eligibleProperties = asset
                .CustomAssetInfoProperties
                .Where(property => property.IsFlaggingAssetFor(_action))
                .ToArray();

            if (eligibleProperties.None())
                return null;

            // Rules are matched to eligible properties by type id, and Distinct keeps a type name
            // from repeating when several rules share it.
            var flaggedForMaintenanceTypeNames = _action
                .CustomAssetInfoTypeSubActionRulesForAction
                .Where(rule => eligibleProperties.Any(property => property.TypeId == rule.CustomAssetInfoTypeId))
                .Select(t => t.CustomAssetInfoTypeName)
                .Distinct();

            var maintenanceTypeNames = string.Join(", ", flaggedForMaintenanceTypeNames);

            return LocalizableStrings.FlaggedForMaintenanceNoteX0.FormatUsing(maintenanceTypeNames);
        }
    }
}
