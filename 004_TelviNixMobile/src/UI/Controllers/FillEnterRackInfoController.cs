/*
 * Drives the fill step where the user picks a rack and asset family and, when required, enters a
 * fill pressure. Initialization wires the rack component's callbacks to this controller and then
 * creates the pressure component. Every pressure change goes through SetMeasurement, which saves
 * crash recovery and re-runs Validate to set CanContinue and the over-maximum warning. Moving on
 * runs ValidateNextAsync under one progress indicator: reserve the rack on the server (possibly
 * resuming a paused fill), refresh work orders, confirm asset removal, then reuse, generate or
 * validate the lot depending on configuration. BeforeNext records the chosen rack and family in
 * SelectedOptions, which later passes compare against.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.UnitOfMeasureConversion;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    public class FillEnterRackInfoController : BaseActionController<IFillEnterRackInfoAdapter, FillAction, FillEnterRackInfoController>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly UnitOfMeasureConverterService unitOfMeasureConverterService;
        private readonly FillsService fillsService;
        private readonly IEventTracker eventTracker;
        private readonly WorkOrdersService workOrdersService;
        private readonly ConfigRepository configRepository;

        /// <summary>
        /// Both are created in InitializeAsync. The rack component is initialized before the
        /// pressure component exists, which is why the rack and family callbacks test the pressure
        /// component for null.
        /// </summary>
        private EnterRackInfoComponentController enterRackInfoComponentController;
        private CollectMeasurementComponentController collectPressureComponentController;

        public FillEnterRackInfoController(IFillEnterRackInfoAdapter adapter) : base(adapter)
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            unitOfMeasureConverterService = IoC.Resolve<UnitOfMeasureConverterService>();
            fillsService = IoC.Resolve<FillsService>();
            eventTracker = IoC.Resolve<IEventTracker>();
            workOrdersService = IoC.Resolve<WorkOrdersService>();
            configRepository = IoC.Resolve<ConfigRepository>();
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();

            // The rack component calls back into this controller for scanned pressures, validation
            // and rack or family changes, so these four delegates tie its events to this step's
            // state.
            enterRackInfoComponentController = new EnterRackInfoComponentController(Adapter.EnterRackInfoComponent, Adapter, Action)
            {
                SetPressureFromScan = SetPressureFromScan,
                Validate = Validate,
                AfterRackSet = AfterRackSet,
                AfterAssetFamilySet = AfterAssetFamilySet
            };

            enterRackInfoComponentController.Initialize();

            Adapter.PressureVisible = ShouldCollectPressure(Action.AssetFamily);

            // The pressure component starts from any pressure already on the action and reports
            // edits through SetMeasurement.
            collectPressureComponentController = new CollectMeasurementComponentController(
                Adapter.Pressure,
                Adapter,
                CollectMeasurementOptions.Pressure(deviceConfig.EnableUnitsOfMeasure))
            {
                MeasurementChanged = SetMeasurement,
                Measurement = Action.Pressure
            };

            Adapter.Scan = Scan;

            // Runs once so CanContinue and the warning reflect the action's current state before
            // any input. It needs the rack component created above, because Validate calls into
            // it.
            Validate();
        }

        /// <summary>
        /// Whether pressure is collected is recomputed at each scan, because the family can change
        /// between scans.
        /// </summary>
        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            var shouldCollectPressure = ShouldCollectPressure(Action.AssetFamily);

            await enterRackInfoComponentController.HardwareScanReceived(value, shouldCollectPressure);
        }

        private async Task Scan()
        {
            var shouldCollectPressure = ShouldCollectPressure(Action.AssetFamily);

            await enterRackInfoComponentController.Scan(shouldCollectPressure);
        }

        /// <summary>
        /// Changing family can switch pressure collection on or off, so visibility is recomputed
        /// and any entered pressure is cleared rather than kept for a family it may not apply to.
        /// </summary>
        public Task AfterAssetFamilySet(AssetFamily assetFamily)
        {
            if (collectPressureComponentController != null)
            {
                Adapter.PressureVisible = ShouldCollectPressure(assetFamily);

                ClearPressure();
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns false when pressure is entered per product code or no family is chosen;
        /// otherwise the action decides from the family.
        /// </summary>
        public bool ShouldCollectPressure(AssetFamily assetFamily)
        {
            if (deviceConfig.EnterFillPressurePerProductCode ||  assetFamily == null)
            {
                return false;
            }

            return Action.ShouldCollectPressureFor(assetFamily);
        }

        /// <summary>
        /// Single path for pressure changes: it stores the value on the action, saves
        /// crash-recovery state, then re-validates so CanContinue follows the new value. Null
        /// clears the pressure.
        /// </summary>
        private void SetMeasurement(Measurement measurement)
        {
            Action.Pressure = measurement;

            SaveCrashRecovery();
            Validate();
        }

        /// <summary>
        /// A scanned pressure is refused with a toast and a failure notification until both rack
        /// and family are set. An accepted value keeps the unit already on the action, or null if
        /// there is none; for example, scanning 180 while unit U is selected stores 180 U. The
        /// component is then updated so its display matches.
        /// </summary>
        public void SetPressureFromScan(decimal pressure)
        {
            var assetFamily = Action.AssetFamily;

            if (Action.Rack == null || assetFamily == null)
            {
                Adapter.ShowToast(LocalizableStrings.SelectRackAndAssetFamilyBeforeScanningErrorMessage);

                NotifyUser(false);

                return;
            }

            NotifyUser(true);

            var measurement = new Measurement
            {
                Value = pressure,
                UnitOfMeasure = Action.Pressure?.UnitOfMeasure
            };

            SetMeasurement(measurement);

            collectPressureComponentController.Measurement = measurement;
        }

        /// <summary>
        /// Runs each check under one progress indicator, which is why rack reservation is asked not
        /// to show its own. The first step that returns false stops the sequence and blocks moving
        /// on.
        /// </summary>
        protected override Task<bool> ValidateNextAsync()
        {
            return Adapter.ShowProgressIndicatorFor(async () =>
            {
                if (!await TryReserveRack(showProgressIndicator: false))
                {
                    return false;
                }

                if (AssetFamilyHasChanged && !await UpdateWorkOrders())
                {
                    return false;
                }

                // Assets already added under a different rack or family must be removed, with the
                // user's consent, before continuing.
                if (HasAssetsFromDifferentRackOrAssetFamily() && !await Action.ConfirmChangeAndRemoveAllAssets(Adapter))
                {
                    return false;
                }

                // When the lot is collected during sort, no lot work happens at this step.
                if (deviceConfig.LotCollectedDuringSort)
                {
                    return true;
                }

                // Lot timing decides between reusing or generating a lot now and only validating
                // the existing lot on the server.
                if (deviceConfig.LotNumberRetrievalTiming == LotNumberRetrievalOptions.BeforeFillSave)
                {
                    return await ReuseOrGenerateLotNumber();
                }

                return await ValidateFillLot();
            }, message: LocalizableStrings.ValidateRackProgressIndicatorMessage);
        }

        /// <summary>
        /// With a transferred rack, a transferred family and an existing lot, the lot is offered
        /// for reuse first. If it can't be reused but the user continues, the lot is cleared so
        /// GenerateLotNumber doesn't return early with the old value, and a new lot is requested.
        /// </summary>
        private async Task<bool> ReuseOrGenerateLotNumber()
        {
            var lotNumber = Action.LotNumber?.TagValueOrDefault();

            if (Action.TransferredRack != null && Action.TransferredAssetFamily != null && lotNumber.HasValue())
            {
                var (shouldContinue, lotWasReused) = await ValidateLotForReuse();

                if (!shouldContinue)
                {
                    return false;
                }

                if (lotWasReused)
                {
                    return true;
                }

                Action.LotNumber = null;
            }
            else if (HasAssetsFromDifferentRackOrAssetFamily() && !await Action.ConfirmChangeAndRemoveAllAssets(Adapter))
            {
                return false;
            }

            return await GenerateLotNumber();
        }

        /// <summary>
        /// True when assets exist and SelectedOptions, set by BeforeNext on an earlier pass, names
        /// a different rack or family than now. On a first pass SelectedOptions is null and this is
        /// false.
        /// </summary>
        private bool HasAssetsFromDifferentRackOrAssetFamily()
        {
            return Action.AllAssets.Any() 
                && Action.SelectedOptions != null 
                && (Action.Rack.Id != Action.SelectedOptions.RackId 
                    || Action.GetActionData<AssetFamily>(ActionDataType.AssetFamily).Id != Action.SelectedOptions.AssetFamilyId);
        }

        /// <summary>
        /// Returns shouldContinue and lotWasReused. For example, transferred family 5 and current
        /// family 7 in the same collection go on to the server check only when cross-family reuse
        /// is allowed. Otherwise the user is asked to start a new lot, and their answer becomes
        /// shouldContinue with no reuse.
        /// </summary>
        private async Task<(bool shouldContinue, bool lotWasReused)> ValidateLotForReuse()
        {
            var transferredAssetFamily = Action.TransferredAssetFamily;
            var currentAssetFamily = Action.GetActionData<AssetFamily>(ActionDataType.AssetFamily);

            if (transferredAssetFamily.Id != currentAssetFamily.Id
                && !(deviceConfig.AllowLotReuseBetweenAssetFamilies && transferredAssetFamily.AssetFamilyCollectionId == currentAssetFamily.AssetFamilyCollectionId))
            {
                return (await Adapter.ConfirmAsync(
                    LocalizableStrings.StartNewLotTitle,
                    deviceConfig.AllowLotReuseBetweenAssetFamilies ? LocalizableStrings.PreviousLotCannotBeReusedAssetFamilyCollection : LocalizableStrings.PreviousLotCannotBeReusedAssetFamily,
                    LocalizableStrings.StartNewLot,
                    LocalizableStrings.Cancel), false);
            }

            var response = await fillsService.CanReuseLotForNewRack(transferredAssetFamily.Id, Action.TransferredRack.Id, Action.Rack.Id);

            if (response.IsInvalid)
            {
                await Adapter.ShowErrorMessageAsync(response.ServerErrorOr(LocalizableStrings.ServerErrorMessage), LocalizableStrings.RackValidationTitle);
                return (false, false);
            }

            // A reusable lot keeps the current LotNumber. Clearing the transferred rack and family
            // keeps this check from running again on a later pass.
            if (response.Data.IsValid && response.Data.LotReusable)
            {
                Action.TransferredAssetFamily = null;
                Action.TransferredRack = null;

                return (true, true);
            }

            // The server says the lot can't move to this rack, so confirming means continuing with
            // a new lot.
            return (await Adapter.ConfirmAsync(LocalizableStrings.StartNewLotTitle, LocalizableStrings.PreviousLotCannotBeReused, LocalizableStrings.StartNewLot, LocalizableStrings.Cancel), false);
        }

        /// <summary>
        /// Skips the server when a lot exists and the rack and family match the last recorded
        /// choice. Success needs both IsValid and a non-empty RampLot, which becomes LotNumber as a
        /// scanned tag alongside the returned ProductLot.
        /// </summary>
        private async Task<bool> GenerateLotNumber()
        {
            if (Action.LotNumber.TagValueOrDefault().HasValue() && SelectedOptionsHaveNotChanged())
            {
                return true;
            }

            var response = await fillsService.GenerateLotNumbers(Action);

            if (response.IsInvalid)
            {
                await Adapter.ShowErrorMessageAsync(response.ServerErrorOr(LocalizableStrings.ServerErrorMessage), LocalizableStrings.RackValidationTitle);
                return false;
            }

            if (response.Data.IsValid && response.Data.RampLot.HasValue())
            {
                Action.ProductLot = response.Data.ProductLot;
                Action.LotNumber = ScannedItem.WithTag(response.Data.RampLot, EntryMethod.Scanned);

                return true;
            }

            await Adapter.ShowErrorMessageAsync(response.Data.ErrorMessage.ValueOr(LocalizableStrings.GenerateLotNumberError), LocalizableStrings.RackValidationTitle);
            return false;
        }

        /// <summary>
        /// True when the family differs from the one recorded by BeforeNext, including on a first
        /// pass where SelectedOptions is null and a family is set.
        /// </summary>
        private bool AssetFamilyHasChanged => Action.SelectedOptions?.AssetFamilyId != Action.AssetFamily?.Id;

        /// <summary>
        /// With no recorded options there is nothing to compare, so an existing lot is treated as
        /// current.
        /// </summary>
        private bool SelectedOptionsHaveNotChanged()
        {
            if (Action.SelectedOptions == null)
            {
                return true;
            }

            return Action.SelectedOptions.RackId == Action.Rack.Id && Action.SelectedOptions.AssetFamilyId == Action.AssetFamily?.Id;
        }

        /// <summary>
        /// Checks the action's existing lot with the server. A transport failure blocks continuing,
        /// and a negative result shows the server's message or a default text.
        /// </summary>
        private async Task<bool> ValidateFillLot()
        {
            var response = await fillsService.ValidateFillRampLot(Action);

            if (response.IsInvalid)
            {
                await Adapter.ShowErrorMessageAsync(response.ServerErrorOr(LocalizableStrings.ServerErrorMessage), LocalizableStrings.RackValidationTitle);
                return false;
            }

            if (response.Data.IsValid)
            {
                return true;
            }

            await Adapter.ShowErrorMessageAsync(response.Data.ErrorMessage.ValueOr(LocalizableStrings.ValidateFillLotError), LocalizableStrings.RackValidationTitle);
            return true;
        }

        /// <summary>
        /// Drops pressure when the family no longer needs it, then records rack and family so the
        /// next pass through ValidateNextAsync can detect changes.
        /// </summary>
        protected override void BeforeNext()
        {
            if (!ShouldCollectPressure(Action.AssetFamily))
            {
                ClearPressure();
            }

            Action.SelectedOptions = new RackFillOptions
            {
                RackId = Action.Rack.Id,
                AssetFamilyId = Action.AssetFamily.Id
            };
        }

        /// <summary>
        /// A new rack clears any entered pressure. If reservation fails, the rack is cleared
        /// through the component so an unreserved rack does not stay selected. Clearing to null
        /// skips reservation.
        /// </summary>
        public async Task AfterRackSet(Rack rack)
        {
            if (collectPressureComponentController != null)
            {
                ClearPressure();
            }

            if (rack != null && !await TryReserveRack(showProgressIndicator: true))
            {
                await enterRackInfoComponentController.SetRack(null);
            }
        }

        /// <summary>
        /// Resets both the component display and the action, and SetMeasurement(null) also saves
        /// and re-validates. The pressure component must already exist; the callbacks check for
        /// that before calling.
        /// </summary>
        public void ClearPressure()
        {
            collectPressureComponentController.Measurement = null;

            SetMeasurement(null);
        }

        /// <summary>
        /// When server-side pausing is off, reservation is skipped and always succeeds.
        /// </summary>
        private async Task<bool> TryReserveRack(bool showProgressIndicator)
        {
            if (!deviceConfig.EnableServerSidePausingDuringFill)
            {
                return true;
            }

            if (showProgressIndicator)
            {
                return await Adapter.ShowProgressIndicatorFor(async () => await TryReserveRackInternal(), message: LocalizableStrings.ReserveRackProgressIndicatorMessage);
            }

            return await TryReserveRackInternal();
        }

        /// <summary>
        /// A paused rack is not treated as an error: the user is offered to resume it. Other
        /// refusals show the server's message or a default text.
        /// </summary>
        private async Task<bool> TryReserveRackInternal()
        {
            var response = await fillsService.ReserveRack(Action);

            if (response.IsInvalid)
            {
                await Adapter.ShowErrorMessageAsync(response.ServerErrorOr(LocalizableStrings.ServerErrorMessage), LocalizableStrings.RackValidationTitle);
                return false;
            }

            if (!response.Data.IsValid)
            {
                if (response.Data.IsPaused)
                {
                    return await TryResumeRack(response.Data);
                }

                await Adapter.ShowErrorMessageAsync(response.Data.ErrorMessage ?? LocalizableStrings.ServerErrorMessage, LocalizableStrings.RackValidationTitle);
                return false;
            }

            return true;
        }

        /// <summary>
        /// After the user agrees, the server's saved fill must be non-empty and start with '{' or
        /// '[' (a JSON object or array) before it is deserialized. Anything else is reported as
        /// incompatible pause data.
        /// </summary>
        private async Task<bool> TryResumeRack(ReserveRackResult reservation)
        {
            if (!await Adapter.ConfirmAsync(
                    LocalizableStrings.ConfirmResumeFillTitle,
                    LocalizableStrings.ConfirmResumeFillMessage.FormatUsing(reservation.RackName, reservation.AssetFamilyName, reservation.PauseTime.ToLocalTime(), reservation.PauseUser, "\n"),
                    LocalizableStrings.Yes,
                    LocalizableStrings.No))
            {
                return false;
            }

            var response = await fillsService.ResumeRack(Action);

            if (response.IsInvalid)
            {
                await Adapter.ShowErrorMessageAsync(response.ServerErrorOr(LocalizableStrings.ServerErrorMessage), LocalizableStrings.ResumeFillTitle);
                return false;
            }

            if (!response.Data.IsValid)
            {
                await Adapter.ShowErrorMessageAsync(response.Data.ErrorMessage.ValueOr(LocalizableStrings.ResumeFillError), LocalizableStrings.ResumeFillTitle);
                return false;
            }

            if (response.Data.SerializedFillData.DoesNotHaveValue())
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.PausedFillDataInvalid, LocalizableStrings.ResumeFillTitle);
                return false;
            }

            if (!response.Data.SerializedFillData.StartsWith("{") && !response.Data.SerializedFillData.StartsWith("["))
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.IncompatiblePauseData, LocalizableStrings.ResumeFillTitle);
                return false;
            }

            return await SetFillActionData(response.Data.SerializedFillData);
        }

        /// <summary>
        /// Restores the paused fill into the action, refreshes the rack and family text,
        /// re-validates and advances with Next. Any exception, from parsing or from the later
        /// steps, is tracked and reported, and false is returned.
        /// </summary>
        private async Task<bool> SetFillActionData(string serializedFillData)
        {
            try
            {
                var actionState = serializedFillData.DeserializeToObject<ActionState>();

                Action.RestoreFromState(actionState);

                enterRackInfoComponentController.UpdateRackDisplayText();
                enterRackInfoComponentController.UpdateAssetFamilyDisplayText();

                Validate();

                await Next();

                return true;
            }
            catch (Exception ex)
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.ResumeFillError, LocalizableStrings.ResumeFillTitle);
                eventTracker.TrackException(ex);

                return false;
            }
        }

        /// <summary>
        /// Skipped when work orders are off or when no family or working location is known. Both
        /// lists are emptied before the request, so a failed request leaves none eligible or
        /// selected. A null or empty result counts as success with no eligible orders.
        /// </summary>
        private async Task<bool> UpdateWorkOrders()
        {
            if (!deviceConfig.UseWorkOrders)
            {
                return true;
            }

            var workingLocationId = configRepository.GetUserDetails().WorkingLocationId;
            var assetFamily = Action.GetActionData<AssetFamily>(ActionDataType.AssetFamily);

            if (assetFamily == null || workingLocationId == null)
            {
                return true;
            }

            Action.SelectedWorkOrders.Clear();
            Action.EligibleWorkOrders.Clear();

            var response = await workOrdersService.GetUnfulfilledWorkOrdersFor(workingLocationId.Value, assetFamily.Id);

            if (response.IsInvalid)
            {
                await Adapter.ShowErrorMessageAsync(response.ServerErrorOr(LocalizableStrings.ServerErrorMessage), LocalizableStrings.WorkOrderRetrievalTitle);
                return false;
            }

            if (response.Data != null && response.Data.Any())
            {
                Action.EligibleWorkOrders.AddRange(response.Data);
            }

            return true;
        }

        /// <summary>
        /// Sets CanContinue and the over-maximum warning. Here shouldCollectPressure holds the
        /// negation of ShouldCollectPressure: it is true when pressure is not needed, so the
        /// pressure checks pass automatically in that case.
        /// </summary>
        private void Validate()
        {
            enterRackInfoComponentController.EnableDisableAssetFamilySearch();

            var rack = Action.Rack;

            var assetFamily = Action.AssetFamily;

            var shouldCollectPressure = !ShouldCollectPressure(assetFamily);
            var rackIsValid = rack != null;
            var assetFamilyIsValid = assetFamily != null;

            // Collected pressure must be present and above zero; a value of 0 blocks continuing.
            var pressureValueIsValid = shouldCollectPressure || Action.Pressure != null && Action.Pressure.Value > 0;

            var pressureUnitOfMeasureIsValid = !deviceConfig.EnableUnitsOfMeasure || shouldCollectPressure || Action.Pressure?.UnitOfMeasure != null;

            Adapter.WarningMessage = null;

            // The maximum check runs only for collected, positive pressure on a chosen rack. For
            // example, pressure 250 against a maximum of 200 sets pressureValueIsValid false,
            // shows the warning with 200 and the unit code, and disables continuing.
            if (!shouldCollectPressure && rackIsValid && pressureValueIsValid && (pressureUnitOfMeasureIsValid || !deviceConfig.EnableUnitsOfMeasure))
            {
                var maxPressure = rack.MaxPressure;

                // With units enabled, the rack maximum is converted to the pressure's unit first.
                // A rack without its own unit keeps its raw maximum.
                if (deviceConfig.EnableUnitsOfMeasure && rack.UnitOfMeasureId.HasValue)
                {
                    maxPressure = unitOfMeasureConverterService.ConvertValueToDifferentUnitOfMeasure(rack.UnitOfMeasureId.Value, maxPressure, Action.Pressure.UnitOfMeasure.Id);
                }

                if (Action.Pressure.Value > maxPressure)
                {
                    pressureValueIsValid = false;

                    Adapter.WarningMessage = deviceConfig.EnableUnitsOfMeasure
                        ? LocalizableStrings.PressureExceedsRackMaximumErrorMessage.FormatUsing(maxPressure, Action.Pressure.UnitOfMeasure?.Code)
                        : LocalizableStrings.PressureExceedsRackMaximumNoUomErrorMessage.FormatUsing(maxPressure);
                }
            }

            Adapter.CanContinue = rackIsValid && assetFamilyIsValid && pressureValueIsValid && pressureUnitOfMeasureIsValid;
        }
    }
}
