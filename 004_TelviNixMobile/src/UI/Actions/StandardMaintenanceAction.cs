/*
 * Runs the maintenance workflow on top of the generic asset-entry action. The constructor takes
 * the current device configuration and the maintenance service from the IoC container, and wraps
 * the action in a decorator that supplies the action id and the maintenance type. Each scanned
 * asset must pass a chain of specifications before it is accepted. The same device configuration
 * controls keying in, container handling and whether the maintenance-type step can be reached.
 * Saving goes entirely through the maintenance service.
 */
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.EnteredItemFormatters;
using System.Collections.Generic;
using TelviNix.Mobile.UI.ViewModels;
using TelviNix.Mobile.Core.Validators;
using System.Threading.Tasks;
using System;

namespace TelviNix.Mobile.UI.Actions
{
    public class StandardMaintenanceAction : EnterAssetsAction, ICustomizeEnteredItems
    {
        readonly DeviceConfig deviceConfig;
        readonly MaintenanceService service;
        readonly MaintenanceActionDecorator decorator;

        readonly DoesNotAlreadyHaveAssetMissingPropertiesSpecification
            doesNotAlreadyHaveAssetMissingPropertiesSpecification = new DoesNotAlreadyHaveAssetMissingPropertiesSpecification();

        readonly DoesNotAlreadyHaveStoppedAssetSpecification doesNotAlreadyHaveStoppedAssetSpecification = new DoesNotAlreadyHaveStoppedAssetSpecification();
        readonly IsNotPackSpecification isNotPackSpecification = new IsNotPackSpecification();

        public StandardMaintenanceAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) 
            : base(action, config, state, geolocationService)
        {
            // Current is read once here, so later changes to the device configuration are not seen
            // by this action.
            this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            service = IoC.Resolve<MaintenanceService>();
            // The decorator wraps this instance; ComputedActionId and the MaintenanceType check in
            // the location row are read through it.
            decorator = new MaintenanceActionDecorator(this);
        }

        /// <summary>
        /// A new array is built on each read, so the retired-or-junked check gets the
        /// ComputedActionId value current at that moment.
        /// </summary>
        protected override IEnumerable<ISpecification<EnteredAssetData>> EnteredAssetSpecifications => new ISpecification<EnteredAssetData>[]
        {
            new IsNeitherRetiredNorJunkedSpecification(ComputedActionId),
            doesNotAlreadyHaveAssetMissingPropertiesSpecification,
            doesNotAlreadyHaveStoppedAssetSpecification,
            ContainerSpecification,
            isNotPackSpecification,
        };

        /// <summary>
        /// Asks the factory each time it is read; nothing is cached.
        /// </summary>
        ISpecification<EnteredAssetData> ContainerSpecification => MaintenanceContainerSpecificationFactory.For(deviceConfig);

        public override Task<ValidationResult> ShouldResolveAsset(string tag, string serialNumber, IEnumerable<AssetEntry> otherPendingAssets, IAdapter adapter)
        {
            // Wraps a synchronous exclusivity check in an already completed task; the adapter
            // argument is not used.
            return Task.FromResult(DoesNotAlreadyHaveAnExclusiveAssetSpecification.IsSatisfiedBy(tag, serialNumber, this, otherPendingAssets));
        }

        /// <summary>
        /// Runs the same exclusivity check against this action alone, with no candidate tag or
        /// serial number.
        /// </summary>
        public bool CanAddAdditionalAssets => DoesNotAlreadyHaveAnExclusiveAssetSpecification.IsSatisfiedBy(this).IsValid;

        /// <summary>
        /// Replaces the base computation with the decorator's value.
        /// </summary>
        public override int ComputedActionId => decorator.ComputedActionId;



        public override bool CanNavigateTo(WorkflowStep step)
        {
            if (!base.CanNavigateTo(step))
                return false;

            // For example, if the step is SelectMaintenanceType and MaintenanceEnableAtCustomer is
            // false, the result is false; any other step the base allows returns true.
            return !ViewOrReferenceViewIs(step, MobileViews.SelectMaintenanceType) || deviceConfig.MaintenanceEnableAtCustomer;
        }

        public override async System.Threading.Tasks.Task SaveAsync(ServerConfiguration serverConfig)
        {
            // serverConfig is ignored here; CreateMaintenanceRecord receives only this action.
            await service.CreateMaintenanceRecord(this);
        }

        public override EnterAssetsOptions EnterAssetsOptions => new EnterAssetsOptions
        {
            Rows = new LabelValueRow[]
                   {
                       new LabelValueRow
                           {
                               Label  = action => LocalizableStrings.LabelLocation,
                               Value =  action =>
                                        {
                                            // The location is shown only for in-house maintenance;
                                            // for other maintenance types the row has no value.
                                            if (decorator.MaintenanceType != MaintenanceActionType.InHouse)
                                                return null;
                                            return action.GetActionData<Location>(ActionDataType.Location)?.Name;
                                        }
                           },
                       new LabelValueRow
                           {
                               Label  = action => LocalizableStrings.LabelCustomer,
                               Value =  action => action.GetActionData<Holder>(ActionDataType.Holder)?.FullName
                           },
                   },
            ScanOptions = new AssetsEntryOptions
                          {
                              AssetEntryProcessor = new MaintenanceAssetEntryProcessor(new MaintenanceActionDecorator(this)),
                              DisableKeyIn = !deviceConfig.AllowKeyingInOfBarcodeDuringMaintenance,
                              MinEntryQuantity = 1,
                              PreferredKeyInMode = KeyInMode.BarcodeOnly,
                              RequireAssetToBeFound = true,
                              AllowSecondaryAddNew = false,
                              CanValidateContainers = deviceConfig.AllowMaintenanceOnEmptyContainers,
                              FetchContainerChildren = deviceConfig.AllowMaintenanceOnEmptyContainers
                          }
        };

        /// <summary>
        /// A new formatter is created on each access.
        /// </summary>
        public EnteredItemFormatter EnteredItemFormatter
            => new MaintenanceEnteredItemFormatter(this);

        public override async Task OnChildActionResult(IAdapter adapter, ChildActionResult lastActionResult)
        {
            // The base handling finishes first; then a ChildActionResultHandler built with
            // AddNewAction.AddAssets handles the same result.
            await base.OnChildActionResult(adapter, lastActionResult);
            var handler = new ChildActionResultHandler(0, AddNewAction.AddAssets);
            await handler.HandleResult(this, adapter, lastActionResult);
        }
    }
}
