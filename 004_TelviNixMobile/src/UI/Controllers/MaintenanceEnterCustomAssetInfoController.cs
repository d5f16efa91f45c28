/*
 * Builds one text input per custom asset info type that the action's maintenance service items
 * require for all assets. An input is pre-filled when every affected asset already shares a value.
 * CreateFields groups service item entries by info type id and skips ids the repository lacks.
 * Each field's Input callback goes to StoreValue, which writes the value to matching assets, saves
 * crash recovery and re-validates. The field list is shared state between initialization and every
 * later edit. Validate sets CanContinue from the specification over that list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers
{
    public class MaintenanceEnterCustomAssetInfoController: BaseActionController<IMaintenanceEnterCustomAssetInfoAdapter, MaintenanceWorkOrderAction, MaintenanceEnterCustomAssetInfoController>
    {
        /// <summary>
        /// Filled only during CreateFields; the same instance is then given to the adapter and
        /// checked by Validate.
        /// </summary>
        private readonly List<CustomAssetInfoField> customAssetInfoFields;
        private readonly ValidCustomAssetInfoValuesSpecification validCustomAssetInfoValuesSpecification;
        private readonly CustomAssetInfoTypeRepository customAssetInfoTypeRepository;
        private readonly ISubActionCustomAssetInfoTypeRepository subActionCustomAssetInfoTypeRepository;
        private readonly UnitOfMeasureRepository unitOfMeasureRepository;

        public MaintenanceEnterCustomAssetInfoController(IMaintenanceEnterCustomAssetInfoAdapter adapter)
            : base(adapter)
        {
            customAssetInfoFields = new List<CustomAssetInfoField>();
            validCustomAssetInfoValuesSpecification = IoC.Resolve<ValidCustomAssetInfoValuesSpecification>();
            customAssetInfoTypeRepository = IoC.Resolve<CustomAssetInfoTypeRepository>();
            subActionCustomAssetInfoTypeRepository = IoC.Resolve<ISubActionCustomAssetInfoTypeRepository>();
            unitOfMeasureRepository = IoC.Resolve<UnitOfMeasureRepository>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            CreateFields();

            Adapter.CustomAssetInfoFields = customAssetInfoFields;

            Validate();
        }

        private void CreateFields()
        {
            // Group SubActions by CustomAssetInfoType indexing SubActions by position of the first occurrence
            var subActionsByCustomAssetInfoTypeId = new Dictionary<int, List<MaintenanceServiceItemEntry>>();
            // Example: entry E1 whose sub-action links types 5 and 7, and E2 linking type 5, gives
            // {5: [E1, E2], 7: [E1]}. Entries without a SubActionId contribute nothing.
            foreach (var maintenanceServiceItemEntry in Action.MaintenanceServiceItems)
            {
                var customAssetInfoTypeIds = GetCustomAssetInfoToDisplay(maintenanceServiceItemEntry.ServiceProductCode.SubActionId);

                foreach (var customAssetInfoTypeId in customAssetInfoTypeIds)
                {
                    if (!subActionsByCustomAssetInfoTypeId.ContainsKey(customAssetInfoTypeId))
                    {
                        subActionsByCustomAssetInfoTypeId.Add(customAssetInfoTypeId, new List<MaintenanceServiceItemEntry>());
                    }
                    subActionsByCustomAssetInfoTypeId[customAssetInfoTypeId].Add(maintenanceServiceItemEntry);
                }
            }

            foreach (var customAssetInfoTypeId in subActionsByCustomAssetInfoTypeId)
            {
                // Ids with no stored CustomAssetInfoType are skipped, so no field is created for
                // them.
                if (!customAssetInfoTypeRepository.Exists(customAssetInfoTypeId.Key))
                    continue;

                var customAssetInfoType = customAssetInfoTypeRepository.Get(customAssetInfoTypeId.Key);
                var defaultUnitOfMeasureId = GetDefaultUnitOfMeasureId(customAssetInfoTypeId.Key);

                // Assets are gathered from every entry for this type, so an asset shared by two
                // entries is counted twice here.
                var caiValue = GetCaiValue(customAssetInfoTypeId.Key, customAssetInfoTypeId.Value?.SelectMany(c => c.Assets));

                // The callback captures this type, its entry list and its default unit, so each
                // edit updates only the assets tied to this type.
                customAssetInfoFields.Add(new CustomAssetInfoField
                {
                    CustomAssetInfoType = customAssetInfoType,
                    Input = new Input<string> (caiValue, s => StoreValue(customAssetInfoType, customAssetInfoTypeId.Value, s, defaultUnitOfMeasureId))
                });

                // if there's a valid pre-populated value, go ahead and store it.
                if (!string.IsNullOrEmpty(caiValue))
                {
                    // A pre-filled value is written at once, so assets and the values to send
                    // match what is shown without an edit. Each such call also saves and
                    // validates.
                    StoreValue(customAssetInfoType, customAssetInfoTypeId.Value, caiValue, defaultUnitOfMeasureId);
                }
            }
        }

        /// <summary>
        /// Returns null when the type is missing, has no unit-of-measure type, or that type has no
        /// default unit.
        /// </summary>
        private int? GetDefaultUnitOfMeasureId(int customAssetInfoTypeId)
        {
            var customAssetType = customAssetInfoTypeRepository.Get(customAssetInfoTypeId);

            if (customAssetType?.UnitOfMeasureTypeId == null)
                return null;

            var defaultUnitOfMeasure = unitOfMeasureRepository.GetDefaultUnitOfMeasure(customAssetType.UnitOfMeasureTypeId.Value);

            return defaultUnitOfMeasure?.Id;
        }

        /// <summary>
        /// A value is returned only when every asset has a non-null value for the type and all are
        /// equal. Example: ["10","10"] gives "10". ["10", missing] gives null because 1 != 2.
        /// ["10","12"] gives null.
        /// </summary>
        private string GetCaiValue(int customAssetInfoTypeId, IEnumerable<AssetEntry> assets)
        {
            if (assets == null || !assets.Any())
                return null;

            var caiValues = assets
                .Select(a => a.CustomAssetInfoProperties.FirstOrDefault(cai => cai.TypeId == customAssetInfoTypeId))
                .Where(cai => cai?.Value != null)
                .Select(cai => cai.Value)
                .ToList();

            if (!caiValues.Any() || caiValues.Count != assets.Count())
                return null;

            var first = caiValues[0];
            var isAllEqual = caiValues.All(s => s == first);

            return isAllEqual ? first : null;
        }

        /// <summary>
        /// A null sub-action id yields an empty list; otherwise only links marked
        /// AppliesToAllAssets are kept.
        /// </summary>
        private IEnumerable<int> GetCustomAssetInfoToDisplay(int? subActionId)
        {
            if (subActionId == null)
                return new List<int>();

            var supportedSubActionTypes = subActionCustomAssetInfoTypeRepository.GetBySubActionId(subActionId.Value)
                .Where(s => s.AppliesToAllAssets)?.Select(s => s.CustomAssetInfoTypeId);

            return supportedSubActionTypes
                ?? new List<int>();
        }

        private void StoreValue(CustomAssetInfoType customAssetInfoType, List<MaintenanceServiceItemEntry> maintenanceServiceItemEntriesForCAI, string value, int? unitOfMeasureId)
        {
            // Only assets in Action.Assets that also belong to one of the given entries are
            // updated. An asset in two entries is written twice with the same value.
            foreach (var asset in Action.Assets)
            {
                foreach (var maintenanceServiceItemEntry in maintenanceServiceItemEntriesForCAI)
                {
                    if (maintenanceServiceItemEntry.Assets.Contains(asset))
                    {
                        asset.UpdateOrAddCustomAssetInfoValue(customAssetInfoType.Id, value);
                        Action.UpdateCustomAssetInfoToSend(asset, customAssetInfoType.Id, value, unitOfMeasureId);
                    }
                }
            }

            // Saved after every store, so the recovery state keeps up with each edit.
            SaveCrashRecovery();

            Validate();
        }

        /// <summary>
        /// Runs at the end of initialization and after every stored value.
        /// </summary>
        private void Validate()
        {
            Adapter.CanContinue = validCustomAssetInfoValuesSpecification.IsSatisfiedBy(customAssetInfoFields);
        }
    }
}
