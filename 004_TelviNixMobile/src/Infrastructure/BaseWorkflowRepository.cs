/*
 * Loads workflow action configurations and secondary workflows from JSON that platform subclasses
 * supply, and selects the configuration for an action. When no subtype is requested, the current
 * device config decides which subtype variant applies, with network status also deciding customer
 * audits. Primary configs are deserialized once and cached. Secondary workflows are read and
 * deserialized again on every request, then given the caller's options and data under the
 * workflow's own keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Infrastructure
{
    public abstract class BaseWorkflowRepository : IWorkflowRepository
    {
        private readonly INetworkStatusProvider networkStatus;
        private readonly IDeviceConfigManager deviceConfigManager;
        /// <summary>
        /// Null until ActionConfigs is first read and never reloaded afterwards, so later changes
        /// to the workflow JSON are not seen.
        /// </summary>
        private List<ActionConfig> actionConfigs;

        public BaseWorkflowRepository(IDeviceConfigManager deviceConfigManager)
        {
            this.deviceConfigManager = deviceConfigManager;
            // Resolved from the container instead of injected, so IoC must be configured before
            // any subclass is constructed.
            this.networkStatus = IoC.Resolve<INetworkStatusProvider>();
        }

        protected abstract string ReadWorkflowJson();
        public abstract string ReadDynamicWorkflowJson();

        private IEnumerable<ActionConfig> ActionConfigs
        {
            get
            {
                if (actionConfigs != null)
                    return actionConfigs;

                var json = ReadWorkflowJson();
                actionConfigs = json.DeserializeToObject<List<ActionConfig>>();
                return actionConfigs;
            }
        }

        /// <summary>
        /// SingleOrDefault returns null when nothing matches and throws when more than one config
        /// matches. Device settings must therefore enable at most one subtype per action id.
        /// Because of short-circuiting, CanUseSubType runs only for configs with the right action
        /// id.
        /// </summary>
        public ActionConfig GetWorkflowConfigFor(int actionId, ActionSubType? actionSubType)
        {
            ActionConfig actionConfig;

            if (actionSubType == null)
            {
                // Example: an action has StandardDelivery and StandardDeliveryScanAssetsFirst
                // configs, and paperless delivery is off. HandoffSequence 1 picks the first, 0
                // picks the second, and 2 matches neither, giving null.
                actionConfig =
                    ActionConfigs.SingleOrDefault(cfg => cfg.ActionId == actionId && CanUseSubType(cfg.SubType));
            }
            else
            {
                actionConfig =
                    ActionConfigs.SingleOrDefault(cfg => cfg.ActionId == actionId && cfg.SubType == actionSubType);
            }

            return actionConfig;
        }

        /// <summary>
        /// A missing device config disables every subtype, so lookups without a subtype return
        /// null; an unlisted subtype throws ArgumentException.
        /// </summary>
        private bool CanUseSubType(ActionSubType subType)
        {
            var deviceConfig = deviceConfigManager.Current;

            if (deviceConfig == null)
                return false;

            switch (subType)
            {
            case ActionSubType.VendorReceiveNormal:
                return deviceConfig.VendorReceiveType == VendorReceiveTypes.Normal;

            case ActionSubType.VendorReceiveGeneratedProductCode:
                return deviceConfig.VendorReceiveType == VendorReceiveTypes.GeneratedProductCode;

            case ActionSubType.VendorReceiveNormalWithOnlineLookup:
                return deviceConfig.VendorReceiveType == VendorReceiveTypes.NormalWithOnlineLookup;

            case ActionSubType.ReclassifyProductCodeSelectedFirst:
                return deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.Offline ||
                    deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedEnterInitializableProductCodes;

            case ActionSubType.ReclassifyAssetFamilySelectedFirst:
                return deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedGenerateProductCodes ||
                    deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedEnterProuductCodePerAssetFamilyAndCapacity;

            case ActionSubType.StandardDelivery:
                // Paperless delivery selects PodDelivery; otherwise HandoffSequence chooses
                // between the two standard variants, and SimplePodDelivery is never chosen
                // automatically.
                return (!UsesPod() && deviceConfig.HandoffSequence == 1);

            case ActionSubType.StandardDeliveryScanAssetsFirst:
                return (!UsesPod() && deviceConfig.HandoffSequence == 0);

            case ActionSubType.PodDelivery:
                return (UsesPod());

            case ActionSubType.SimplePodDelivery:
                return false;

            case ActionSubType.LoadTruckOffline:
                return deviceConfig.TruckLoadType == TelviNix.Mobile.Models.TruckLoadTypes.Offline;

            case ActionSubType.UnloadTruckOffline:
                // This single unload variant serves both the Offline and the Online load types.
                return deviceConfig.TruckLoadType == TelviNix.Mobile.Models.TruckLoadTypes.Offline ||
                    deviceConfig.TruckLoadType == TelviNix.Mobile.Models.TruckLoadTypes.Online;

            case ActionSubType.LoadTruckOnlineWithTripNumber:
                return deviceConfig.TruckLoadType == TelviNix.Mobile.Models.TruckLoadTypes.OnlineWithTripNumber;

            case ActionSubType.UnloadTruckOnlineWithTripNumber:
                // For OnlineWithTripNumber, the reconciliation flag splits unloading into exactly
                // one of two variants.
                return deviceConfig.TruckLoadType == TelviNix.Mobile.Models.TruckLoadTypes.OnlineWithTripNumber
                    && !deviceConfig.UseUnloadTruckReconciliation;

            case ActionSubType.UnloadTruckOnlineWithReconciliation:
                return deviceConfig.TruckLoadType == TelviNix.Mobile.Models.TruckLoadTypes.OnlineWithTripNumber
                    && deviceConfig.UseUnloadTruckReconciliation;

            case ActionSubType.LoadTruckOnline:
                return deviceConfig.TruckLoadType == TelviNix.Mobile.Models.TruckLoadTypes.Online;

            case ActionSubType.AddNewWithoutLookup:
                return deviceConfig.AddNewModeTAMobile7 == TAMobile7AddNewModes.WithoutLookup;

            case ActionSubType.AddNewGenericWithLookup:
                return deviceConfig.AddNewModeTAMobile7 == TAMobile7AddNewModes.GenericWithLookup;

            case ActionSubType.RegisterTemporaryAsset:
                return true;

            case ActionSubType.ReplaceBarcodeOffline:
                return deviceConfig.ReplaceBarcodeActionMode == ReplaceBarcodeActionModes.Offline;

            case ActionSubType.ReplaceBarcodeOnline:
                return deviceConfig.ReplaceBarcodeActionMode == ReplaceBarcodeActionModes.Online;

            case ActionSubType.NormalFill:
                return deviceConfig.FillActionTAMobile7 == TAMobile7FillActions.NormalFill;

            case ActionSubType.RackFill:
                return deviceConfig.FillActionTAMobile7 == TAMobile7FillActions.RackFill;

            case ActionSubType.CustomerAuditOffline:
                // Being offline forces the offline audit even when online mode is configured, and
                // the online audit needs both the mode and connectivity.
                return deviceConfig.CustomerAuditMode == CustomerAuditModes.Offline ||
                    networkStatus.IsOffline;

            case ActionSubType.CustomerAuditOnline:
                return deviceConfig.CustomerAuditMode == CustomerAuditModes.Online &&
                    networkStatus.IsOnline;

            case ActionSubType.AddContainerWithoutKeyFields:
                return !deviceConfig.UseDetailedContainerActions;

            case ActionSubType.AddContainerWithKeyFields:
                return deviceConfig.UseDetailedContainerActions;

            case ActionSubType.StandardMaintenance:
                return true;

            case ActionSubType.MaintenanceWithKeyFields:
                return false;

            case ActionSubType.PrintLotLabelsStandard:
                return deviceConfig.PrintLotLabelsActionMode == LotLabelPrintingMode.Standard;

            case ActionSubType.PrintAllLotLabels:
                return deviceConfig.PrintLotLabelsActionMode == LotLabelPrintingMode.AllLotLabels;

            case ActionSubType.NotApplicable:
                return true;

            default:
                throw new ArgumentException("subType");
            }
        }

        private bool UsesPod()
        {
            // Reads Current without a null check; within CanUseSubType it is reached only after
            // Current has been checked for null.
            return deviceConfigManager.Current.IsPaperlessDeliveryFeatureEnabled;
        }

        protected abstract string ReadSecondaryWorkflowJson();

        public SecondaryWorkflow GetSecondaryWorkflow(SecondaryWorkflowType workflowType, IControllerOptions options = null, object data = null)
        {
            var secondaryWorkflows = ReadSecondaryWorkflowJson();
            var deserializedSecondaryWorkflows = secondaryWorkflows.DeserializeToObject<List<SecondaryWorkflow>>();
            // Single throws if the JSON has no workflow of this type or more than one. Each call
            // returns a freshly deserialized object, so data set on it does not leak into later
            // calls.
            var workflow = deserializedSecondaryWorkflows.Single(w => w.WorkflowType == workflowType);

            if (options != null)
                workflow.SetData(workflow.WorkflowOptionsKey, options);

            if (data != null)
            {
                workflow.SetData(workflow.WorkflowDataKey, data);
                // Runs after the raw data is stored, so the workflow holds both the request and
                // any product code taken from it.
                HandleWorkflowData(workflow, data);
            }

            return workflow;
        }

        private void HandleWorkflowData(SecondaryWorkflow workflow, object data)
        {
            // Copies the product code from an add-new request only when the workflow has none yet
            // and the code is valid, so an existing product code is never overwritten.
            var addNewData = data as SecondaryAddNewRequest;
            if (addNewData != null && workflow.GetData<ProductCode>("ProductCode") == null
                && addNewData.ProductCode != null && addNewData.ProductCode.IsValid)
                workflow.SetData("ProductCode", addNewData.ProductCode);
        }
    }
}
