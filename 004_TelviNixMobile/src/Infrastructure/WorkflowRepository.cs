/*
 * Picks the action workflow configuration that fits the current device settings, and builds
 * secondary workflows from stored JSON. Action configs are read from persistence and deserialized
 * on first use, then kept in a field. GetWorkflowConfigFor filters them by action id and by a
 * sub-type check that reads the device configuration at call time, so a settings change takes
 * effect without reloading. Secondary workflows are read and deserialized again on every request.
 * Optional options and data are then stored on the returned workflow, and a valid product code
 * from an add-new request is copied in when none is set yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Activities.Addnew;
using TelviNix.Mobile.UI.Activities.Deliver;
using TelviNix.Mobile.UI.Activities.Pickup;
using TelviNix.Mobile.UI.Activities.QualityControl;
using TelviNix.Mobile.UI.Activities.Reroute;
using TelviNix.Mobile.UI.Activities.Trace;
using TelviNix.Mobile.UI.Activities.Unload;
using TelviNix.Mobile.UI.Activities.Update;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Results;
using TelviNix.Mobile.UI.Models.Workflows;
using TelviNix.Mobile.UI.Presenters;
using TelviNix.Mobile.UI.Presenters.Addnew;

namespace TelviNix.Mobile.Infrastructure
{
    public class WorkflowRepository : IWorkflowRepository
    {
        private readonly IPersistence persistence;
        private readonly IDeviceConfigManager deviceConfigManager;
        /// <summary>
        /// Stays null until ActionConfigs is first read. After that it is reused for the life of
        /// this instance, so later edits to the stored file are not picked up.
        /// </summary>
        private List<ActionConfig> actionConfigs;

        public WorkflowRepository(IPersistence persistence, IDeviceConfigManager deviceConfigManager)
        {
            this.persistence = persistence;
            this.deviceConfigManager = deviceConfigManager;
        }

        private IEnumerable<ActionConfig> ActionConfigs
        {
            get
            {
                // Storage is read only while no list is cached. A null result from deserialization
                // would make the next access read storage again.
                if (actionConfigs != null)
                {
                    return actionConfigs;
                }

                var workflowJson = ReadWorkflowJson();
                actionConfigs = workflowJson.DeserializeToObject<List<ActionConfig>>();

                return actionConfigs;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can supply the JSON without going through persistence.
        /// </summary>
        protected virtual string ReadWorkflowJson()
        {
            return persistence.ReadAllText("WorkflowConfig.json");
        }

        public virtual string ReadDynamicWorkflowJson()
        {
            return persistence.ReadAllText("DynamicWorkflowConfig.json");
        }

        protected virtual string ReadSecondaryWorkflowJson()
        {
            return persistence.ReadAllText("SecondaryWorkflowConfig.json");
        }

        /// <summary>
        /// Returns null when no config matches. SingleOrDefault throws if two configs for the same
        /// action id both pass the sub-type check, so every device setting must leave at most one
        /// usable config per id. For example, a pair of StandardDelivery and PodDelivery entries
        /// with the same id is fine, because UsesPod makes exactly one of them pass.
        /// </summary>
        public ActionConfig GetWorkflowConfigFor(int actionId)
        {
            return ActionConfigs.SingleOrDefault(cfg => cfg.ActionId == actionId &&
                                                        CanUseSubType(cfg.SubType));
        }

        /// <summary>
        /// Any sub-type without a case here throws ArgumentException, so a new sub-type in the
        /// config needs a case added.
        /// </summary>
        private bool CanUseSubType(ActionSubType subType)
        {
            switch (subType)
            {
                case ActionSubType.StandardDelivery:
                    return !UsesPod();
                case ActionSubType.PodDelivery:
                    return UsesPod();
                case ActionSubType.LoadTruckOffline:
                    return deviceConfigManager.Current.TruckLoadType ==
                           TruckLoadTypes.Offline;
                case ActionSubType.UnloadTruckOffline:
                    // Unloading offline is allowed under Offline, Default and Online, but not
                    // under OnlineWithTripNumber, which has its own unload sub-type.
                    return deviceConfigManager.Current.TruckLoadType == TruckLoadTypes.Offline
                           || deviceConfigManager.Current.TruckLoadType == TruckLoadTypes.Default
                           || deviceConfigManager.Current.TruckLoadType ==
                           TruckLoadTypes.Online;
                case ActionSubType.LoadTruckOnlineWithTripNumber:
                case ActionSubType.UnloadTruckOnlineWithTripNumber:
                    return deviceConfigManager.Current.TruckLoadType ==
                           TruckLoadTypes.OnlineWithTripNumber;
                case ActionSubType.LoadTruckOnline:
                    return deviceConfigManager.Current.TruckLoadType ==
                           TruckLoadTypes.Online;
                case ActionSubType.AddNewWithoutLookup:
                    return deviceConfigManager.Current.AddNewModeTAMobile7 ==
                           TAMobile7AddNewModes.WithoutLookup;
                case ActionSubType.AddNewGenericWithLookup:
                    return deviceConfigManager.Current.AddNewModeTAMobile7 ==
                           TAMobile7AddNewModes.GenericWithLookup;
                case ActionSubType.ReplaceBarcodeOffline:
                    return deviceConfigManager.Current.ReplaceBarcodeActionMode ==
                           ReplaceBarcodeActionModes.Offline;
                case ActionSubType.ReplaceBarcodeOnline:
                    return deviceConfigManager.Current.ReplaceBarcodeActionMode ==
                           ReplaceBarcodeActionModes.Online;
                // Configs without a sub-type always pass, whatever the device settings.
                case ActionSubType.NotApplicable:
                    return true;
                default:
                    throw new ArgumentException("subType");
            }
        }

        private bool UsesPod()
        {
            return deviceConfigManager.Current.IsPaperlessDeliveryFeatureEnabled;
        }

        public SecondaryWorkflow GetSecondaryWorkflow(
            SecondaryWorkflowType workflowType,
            IControllerOptions options = null,
            object data = null)
        {
            // Single throws if the file holds no workflow of this type or more than one. Because
            // the file is deserialized on each call, every caller gets a new workflow object.
            var workflow = ReadSecondaryWorkflowJson().DeserializeToObject<List<SecondaryWorkflow>>().Single(w => w.WorkflowType == workflowType);

            if (options != null)
            {
                workflow.SetData(workflow.WorkflowOptionsKey, options);
            }

            if (data != null)
            {
                workflow.SetData(workflow.WorkflowDataKey, data);

                // Runs after the raw data is stored, so both the data key and any derived values
                // end up set.
                HandleWorkflowData(workflow, data);
            }

            return workflow;
        }

        private void HandleWorkflowData(SecondaryWorkflow workflow, object data)
        {
            var request = data as SecondaryAddNewRequest;

            if (request != null)
            {
                // A product code already on the workflow is kept. A request code is copied only
                // when it is present and valid.
                if (workflow.GetData<ProductCode>("ProductCode") == null && request.ProductCode != null && request.ProductCode.IsValid)
                    workflow.SetData("ProductCode", request.ProductCode);
            }
        }
    }
}
