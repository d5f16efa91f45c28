/*
 * Adds maintenance behaviour to an existing BaseAction without subclassing it. Every property
 * reads and writes the wrapped action's data store, so state set through the decorator is visible
 * to the action and the other way round. When maintenance at the customer is disabled,
 * construction forces the in-house type and the session's default location.
 * GenerateNewProductCodes assigns generated codes to assets whose product code is empty.
 * CollectMissingProperties runs a secondary workflow to gather missing form field values and a
 * serial number, and writes them back only when every required value came back.
 */
namespace TelviNix.Mobile.UI.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using TelviNix.Mobile.Core.ProductCodeGeneration;
    using TelviNix.Mobile.Data.Repositories.Reference;
    using TelviNix.Mobile.Enums;
    using TelviNix.Mobile.Extensions;
    using TelviNix.Mobile.Infrastructure;
    using TelviNix.Mobile.Infrastructure.Interfaces;
    using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
    using TelviNix.Mobile.Models;
    using TelviNix.Mobile.UI.Adapters;
    using TelviNix.Mobile.UI.Controllers.Models;
    using TelviNix.Mobile.UI.Controllers.Options;
    using TelviNix.Mobile.UI.ViewModels;

    public class MaintenanceActionDecorator
    {
        #region Fields

        private readonly BaseAction action;
        /// <summary>
        /// Field initializers run before the constructor body, so deviceConfig is already resolved
        /// when the constructor checks it.
        /// </summary>
        private readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        private readonly IEventTracker eventTracker = IoC.Resolve<IEventTracker>();
        private readonly EmptyProductCodeGenerator emptyProductCodeGenerator = IoC.Resolve<EmptyProductCodeGenerator>();
        private readonly FormFieldRepository formFieldRepository = IoC.Resolve<FormFieldRepository>();
        private readonly INavigationProvider navigationProvider = IoC.Resolve<INavigationProvider>();

        #endregion

        #region Constructors

        public MaintenanceActionDecorator(BaseAction action)
        {
            this.action = action;

            // With customer maintenance off, the type and location are fixed here; when it is on,
            // both are left as already stored in the action data.
            if (!deviceConfig.MaintenanceEnableAtCustomer)
            {
                var sessionManager = IoC.Resolve<IPreferencesManager>();
                var locationRepository = IoC.Resolve<LocationRepository>();

                action.SetActionData(ActionDataType.Location, locationRepository.GetLocation(sessionManager.AuthenticationSession.DefaultLocationTId));
                MaintenanceType = MaintenanceActionType.InHouse;
            }
        }

        #endregion

        #region Properties

        public virtual IEnumerable<AssetEntry> Assets => action.Assets;

        public void GenerateNewProductCodes()
        {
            // Code generation is switched on through device configuration; with the setting off,
            // neither branch runs.
            if (!deviceConfig.GenerateEmptyProductCodeUsingAssetFamily)
            {
                return;
            }

            // A key-field maintenance action works on its single selected asset instead of the
            // Assets list.
            if (action is MaintenanceWithKeyFieldsAction maintenanceWithKeyAction)
            {
                // The selected asset is turned into a temporary entry only to test its product
                // code and feed the generator; the result is stored on SelectedAsset, not on this
                // entry.
                var assetEntry = AssetEntry.FromAssetSearchResult(maintenanceWithKeyAction.SelectedAsset, false, DateTime.UtcNow, false);
                if (assetEntry.ProductCode.IsEmpty)
                {
                    var result = GenerateNewProductCodeFor(assetEntry);

                    // A generated code with the same id as the asset's current code is ignored, so
                    // NewProductCode is set only when it would change something.
                    if (result != null && result.Id != maintenanceWithKeyAction.SelectedAsset.ProductCodeId)
                    {
                        maintenanceWithKeyAction.SelectedAsset.NewProductCode = result;
                    }
                }
            }
            else
            {
                // The ?? false skips entries with no product code at all, as well as those whose
                // code is not empty.
                foreach (var assetEntry in action.Assets.Where(a => a.ProductCode?.IsEmpty ?? false))
                {
                    var productCode = GenerateNewProductCodeFor(assetEntry);
                    if (productCode != null
                        && productCode.Id != assetEntry.ProductCode.Id)
                    {
                        assetEntry.NewProductCode = productCode;
                    }
                }
            }
        }

        private ProductCode GenerateNewProductCodeFor(AssetEntry assetEntry)
        {
            // Failures never escape. Both an unsuccessful result and an exception are tracked and
            // turned into null, which both callers treat as no new code.
            try
            {
                var (success, productCode, errorMessage) = emptyProductCodeGenerator.GenerateEmptyProductCodeForSpecifiedAsset(action, assetEntry);

                if (!success)
                {
                    eventTracker.TrackException(new Exception($"Error while trying to generate a product code during maintenance for asset id {assetEntry.AssetId}:\r\n\r\n{errorMessage}"));
                    return null;
                }

                return productCode;
            }
            catch (Exception ex)
            {
                // On the exception path the asset id goes into a property dictionary instead of
                // the message text.
                eventTracker.TrackException(ex, new Dictionary<string, string> { { "Asset", assetEntry.AssetId.ToString() } });
                return null;
            }
        }

        public MaintenanceActionType MaintenanceType
        {
            // Uses the same "MaintenanceType" key that the static SetMaintenanceType writes.
            get => action.GetActionData<MaintenanceActionType>("MaintenanceType");
            set => action.SetActionData("MaintenanceType", value);
        }

        /// <summary>
        /// Lets callers set the type on an action without building a decorator, whose constructor
        /// resolves services and may overwrite the location.
        /// </summary>
        public static void SetMaintenanceType(BaseAction action, MaintenanceActionType maintenanceType)
        {
            action.SetActionData("MaintenanceType", maintenanceType);
        }

        public Location Location
        {
            get => action.GetActionData<Location>(ActionDataType.Location);
            set => action.SetActionData(ActionDataType.Location, value);
        }

        public Holder Holder
        {
            get => action.GetActionData<Holder>(ActionDataType.Holder);
            set => action.SetActionData(ActionDataType.Holder, value);
        }

        public bool KeyedInHolder
        {
            get => action.GetActionData<bool>("KeyedInHolder");
            set => action.SetActionData("KeyedInHolder", value);
        }

        public int ComputedActionId
        {
            get
            {
                // InHouse maps to 49 and AtCustomer to 64; any other type yields 0.
                switch (MaintenanceType)
                {
                    case MaintenanceActionType.InHouse: return 49;
                    case MaintenanceActionType.AtCustomer: return 64;
                }

                return 0;
            }
        }

        #endregion

        #region Methods

        public virtual async Task<bool> CollectMissingProperties(
            IAdapter adapter,
            List<int> missingPropertyFieldIds,
            bool shouldSetKeyFieldValues,
            string currentSerialNumber,
            Action<string> setSerialNumber)
        {
            // With no missing ids there is nothing to collect, so the method succeeds without
            // playing a sound or opening a workflow.
            if (missingPropertyFieldIds.None())
            {
                return true;
            }

            adapter.PlaySound(Sound.ActionNeeded);

            // The serial number id is skipped, and ids with no configured form field are
            // dropped. ToDictionary throws if two ids map to the same field id.
            var missingPropertyFieldsById = missingPropertyFieldIds.Where(id => id != MissingPropertyFieldIdExtensions.SerialNumberFormFieldId)
                .Select(id => formFieldRepository.GetFormFieldFor(id))
                .Where(ff => ff != null)
                .ToDictionary(ff => ff.Id, ff => ff);

            var missingPropertyFields = missingPropertyFieldsById.Values.ToList();
            // The serial number is requested through a flag on the options rather than as one of
            // the form fields.
            var shouldCollectSerialNumber = missingPropertyFieldIds.IncludesSerialNumberFormFieldId();

            var options = new CollectMissingPropertiesOptions
            {
                ShouldCollectSerialNumber = shouldCollectSerialNumber,
                FormFields = missingPropertyFields,
            };

            var result = await navigationProvider.StartSecondaryWorkflow<CollectMissingPropertiesResult>(adapter, SecondaryWorkflowType.CollectMissingProperties, options);
            // With no result from the workflow, success depends on what the action already holds.
            // Every missing field must already have a dynamic form value, and a serial number must
            // exist unless none was requested.
            if (result == null)
            {
                return AllMissingPropertiesProvided(missingPropertyFields)
                    && (currentSerialNumber.HasValue() || !shouldCollectSerialNumber);
            }

            var collectedProperties = result?.CollectedProperties ?? new Dictionary<int, DynamicFormFieldValue>();
            var collectedSerialNumber = result?.CollectedSerialNumber;

            // Values are applied all or nothing: if any field or the required serial number is
            // missing, nothing is written and false is returned.
            if (AllRequiredFieldsAreCollected(missingPropertyFieldIds, missingPropertyFieldsById, collectedProperties, collectedSerialNumber))
            {
                // Ad hoc dynamic form data is cleared before the collected values are written, so
                // those values replace any earlier ad hoc ones.
                ClearMissingProperties();

                if (collectedSerialNumber.HasValue())
                {
                    setSerialNumber.Invoke(collectedSerialNumber);
                }

                foreach (var fieldValue in collectedProperties)
                {
                    // Each collected key must be one of the requested field ids, because the
                    // dictionary indexer throws for any other key.
                    var dff = DynamicFormField.Create(missingPropertyFieldsById[fieldValue.Key], fieldValue.Value, action, null, null, true, null, null);
                    action.SetDynamicFormFieldValue(dff, shouldSetKeyFieldValues, true);
                }

                return true;
            }

            return false;
        }

        private static bool AllRequiredFieldsAreCollected(
            List<int> missingPropertyFieldIds,
            Dictionary<int, FormField> missingPropertyFieldsById,
            IDictionary<int, DynamicFormFieldValue> collectedProperties,
            string collectedSerialNumber)
        {
            // Every requested field needs a collected entry with HasBeenSet true; extra entries do
            // not matter. For example, fields {5, 7} with 5 set and 7 not set fail the check.
            return missingPropertyFieldsById.All(ff => collectedProperties.Any(fv => fv.Key == ff.Key && fv.Value.HasBeenSet))
                && (collectedSerialNumber.HasValue() || !missingPropertyFieldIds.IncludesSerialNumberFormFieldId());
        }

        public void ClearMissingProperties()
        {
            action.RemoveAdHocDynamicFormData();
        }

        private bool AllMissingPropertiesProvided(List<FormField> missingPropertyFields)
        {
            // Matches by the field's CustomAssetInfoTypeId, not by the form field id used as the
            // key elsewhere in this class.
            return missingPropertyFields.All(ff => action.HasDynamicFormValueFor(ff.Config.CustomAssetInfoTypeId));
        }

        #endregion
    }
}
