/*
 * Drives sorting of containers for filling. Three optional steps (recording materials, reviewing
 * work order priorities and entering a lot number) are each unlocked by their own device setting.
 * Work orders, the selected product code, the next lot and product code numbers and the entry
 * method live in action data under keys prefixed for this action. Saving creates a sort container
 * record, and when lots are collected during sort, it also attaches the next lot number and next
 * product code as custom properties.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.Mobile.UI.Actions
{
    public class SortContainerForFillingAction 
        : BaseSortContainerAction, IRecordMaterialsAction, ISupportWorkOrderPrioritiesAction
    {
        private const string WorkOrdersDataKey = "SortContainerForFilling_WorkOrders";
        private const string EntryMethodStateKey = "SortContainerForFilling_EntryMethodStateKey";
        private const string SelectedProductCodeDataKey = "SortContainerForFilling_SelectedProductCode";
        private const string NextLotNumberStateKey = "SortContainerForFilling_NextLotNumber";
        private const string NextProductCodeStateKey = "SortContainerForFilling_NextProductCode";

        private readonly DeviceConfig deviceConfig;

        private readonly ContainersService containersService;

        public SortContainerForFillingAction(
            MobileAction action,
            ActionConfig config,
            ActionState state,
            IGeolocationService geolocationService)
            : base(action, config, state, geolocationService)
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            this.containersService = IoC.Resolve<ContainersService>();

            // Starts WorkOrders as an empty list, so a new action exposes an empty list rather
            // than null.
            InitializeIfNotSet(WorkOrdersDataKey, new List<WorkOrderInfo>());
        }

        /// <summary>
        /// Not-scanned entries and hard goods are not accepted in this action.
        /// </summary>
        public override bool AllowsNotScannedsAndHardGoods => false;

        /// <summary>
        /// The three config-gated steps are decided before the base rules are consulted, so for
        /// them the device setting alone decides. Every other step is left to the base.
        /// </summary>
        public override bool CanNavigateTo(WorkflowStep step)
        {
            if (ViewOrReferenceViewIs(step, MobileViews.RecordMaterials))
                return deviceConfig.SortForFillRecordMaterials;

            if (ViewOrReferenceViewIs(step, MobileViews.ReviewWorkOrderPriorities))
                return this.deviceConfig.UseWorkOrders;

            if (ViewOrReferenceViewIs(step, MobileViews.EnterLotNumberForSortContainer))
                return this.deviceConfig.LotCollectedDuringSort;

            return base.CanNavigateTo(step);
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            // The device config is read again at save time, so the lot branch follows the setting
            // current when saving, not the one captured in the constructor.
            var deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            if (deviceConfig.LotCollectedDuringSort)
            {
                // Lot and product codes are sent as custom properties of their own types.
                // Either value may be null if its step was never completed.
                CustomProperty[] customProperties = new CustomProperty[]
                {
                    new CustomProperty { Value = this.NextLotNumber, TId = CustomAssetInfoTypeIds.NextLotNumber },
                    new CustomProperty { Value = this.NextProductCodeNumber, TId = CustomAssetInfoTypeIds.NextProductCode }
                };
                // The two values are sent under the NextLotNumber and NextProductCode custom asset
                // info type ids.
                await containersService.CreateSortContainerRecord(this, customProperties);
            }
            else
            {
                // Without lot collection, the record is created with no custom properties.
                await containersService.CreateSortContainerRecord(this);
            }
        }

        public ServerProductCode? SelectedProductCode
        {
            get => this.GetActionData<ServerProductCode>(SelectedProductCodeDataKey);
            set => SetActionData(SelectedProductCodeDataKey, value);
        }

        public List<WorkOrderInfo>? WorkOrders
        {
            get => this.GetActionData<List<WorkOrderInfo>>(WorkOrdersDataKey);
            set => SetActionData(WorkOrdersDataKey, value);
        }

        public string? NextLotNumber
        {
            // Returns null when no lot number has been stored yet.
            get { return this.GetActionData<string?>(NextLotNumberStateKey); }
            set { SetActionData(NextLotNumberStateKey, value); }
        }

        public string? NextProductCodeNumber
        {
            // Returns null when no product code has been stored yet, and SaveAsync then sends that
            // null value.
            get { return this.GetActionData<string?>(NextProductCodeStateKey); }
            set { SetActionData(NextProductCodeStateKey, value); }
        }

        public EntryMethod EntryMethod
        {
            get { return this.GetActionData<EntryMethod>(EntryMethodStateKey); }
            set { SetActionData(EntryMethodStateKey, value); }
        }
    }
}
