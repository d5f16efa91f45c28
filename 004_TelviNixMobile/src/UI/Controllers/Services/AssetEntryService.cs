/*
 * Resolves a scanned or typed tag or serial number into an asset entry for the current action,
 * then validates it step by step and returns either the asset or an error message wrapped in an
 * ItemEntryResult. ResolveAsset first strips any URI prefix from the tag and asks the action
 * whether to resolve at all. It then looks the asset up, answers sort-container server flags with
 * user prompts, and runs the temporary tag, track number range, action and pressure checks. After
 * that come optional classification, a secondary add-new or custom info step, ship or return mode,
 * the product code and safe-asset checks, and finally container child handling. The fields
 * errorMessage and isAssetScanned are reset on each ResolveAsset call and read later by the
 * parameterless GetAssetEntryErrorResult and by FailureToClassifyErrorMessage, so those helpers
 * only make sense inside that call. FormatLastAssetInfo is a separate display helper that does not
 * touch that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services.AssetClassificationStrategies;
using TelviNix.Mobile.UI.Controllers.Services.Validators;
using TelviNix.RestApi.Interface;

namespace TelviNix.Mobile.UI.Controllers.Services
{
    /// <summary>
    /// Keeps state for each call in instance fields, so one instance handles one ResolveAsset call
    /// at a time; a second call made while one is still running is turned away by the
    /// lookupInProgress flag.
    /// </summary>
    public class AssetEntryService
    {
        private readonly IAdapter adapter;
        private readonly AssetsEntryOptions options;
        private readonly ProductCodeRepository productCodeRepository;
        private readonly OrderItemOwnerFlagRepository ownerFlagRepository;
        private readonly INavigationProvider navigationProvider;
        private readonly ContainersService containersService;
        private readonly DeliveryProductCodeResolverService deliveryProductCodeResolverService;
        private readonly IPreferencesManager preferencesManager;
        private readonly IEventTracker eventTracker;
        private readonly IVibrationProvider vibrationProvider;
        private readonly DeviceConfig deviceConfig;
        private readonly ISafeAssetSpecification safeAssetSpecification;
        private readonly RangedTrackNumRuleSpecification rangedTrackNumRuleSpec;
        private readonly IEventTracker eventLogger;
        private readonly IValidTemporaryTagForActionSpecification validTemporaryTagForActionSpec;
        /// <summary>
        /// Exposes the processor carried by the options given at construction, or by the default
        /// options created when none were given.
        /// </summary>
        public IAssetEntryProcessor AssetEntryProcessor { get { return options?.AssetEntryProcessor; } }

        /// <summary>
        /// Error text for the parameterless GetAssetEntryErrorResult. It is cleared at the start of
        /// each lookup and set by the classification check and the safe-asset check.
        /// </summary>
        private string errorMessage;
        /// <summary>
        /// True only when the current tag was scanned rather than typed; it picks between the scan
        /// and manual-entry wording of the classification failure message.
        /// </summary>
        private bool isAssetScanned;
        /// <summary>
        /// Set for the whole body of ResolveAsset and cleared in its finally block, so overlapping
        /// calls get an "in progress" error instead of running twice.
        /// </summary>
        private bool lookupInProgress;
        /// <summary>
        /// Built on first use by GetOrderItemOwnerFlagsForNsAssets from whatever
        /// AppData.CurrentAction is at that moment, and then reused for the rest of this instance's
        /// life.
        /// </summary>
        private readonly Lazy<IEnumerable<OrderLineItem>> orderLineItems = new Lazy<IEnumerable<OrderLineItem>>(GetOrderLineItems);

        /// <summary>
        /// Dependencies come from the IoC container rather than from parameters; only the adapter
        /// and the options are supplied by the caller, and null options become a fresh default
        /// AssetsEntryOptions.
        /// </summary>
        public AssetEntryService(IAdapter adapter, AssetsEntryOptions options = null)
        {
            productCodeRepository = IoC.Resolve<ProductCodeRepository>();
            ownerFlagRepository = IoC.Resolve<OrderItemOwnerFlagRepository>();
            navigationProvider = IoC.Resolve<INavigationProvider>();
            containersService = IoC.Resolve<ContainersService>();
            deliveryProductCodeResolverService = IoC.Resolve<DeliveryProductCodeResolverService>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            eventTracker = IoC.Resolve<IEventTracker>();
            vibrationProvider = IoC.Resolve<IVibrationProvider>();
            // Takes the config object that is current at construction; later calls use this
            // reference rather than asking the manager again.
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            safeAssetSpecification = IoC.Resolve<ISafeAssetSpecification>();
            rangedTrackNumRuleSpec = IoC.Resolve<RangedTrackNumRuleSpecification>();
            eventLogger = IoC.Resolve<IEventTracker>();
            validTemporaryTagForActionSpec = IoC.Resolve<IValidTemporaryTagForActionSpecification>();

            this.adapter = adapter;
            this.options = options ?? new AssetsEntryOptions();
        }

        /// <summary>
        /// The expression body builds a new Lazy on every read of this property, so each .Value
        /// call runs the factory again with the current options and adapter. ResolveAsset and
        /// ShouldPerformSecondaryAddNew therefore each get their own lookup service instance.
        /// </summary>
        private Lazy<IAssetLookupService> AssetLookupService => new Lazy<IAssetLookupService>(() =>
        {
            return AssetLookupServiceFactory.CreateAssetLookupService(options, adapter);
        });

        /// <summary>
        /// Returns an ItemEntryResult that carries either the resolved asset with ServerFlag.None
        /// or an error message. Each early return stops the pipeline at the first failing check,
        /// and the finally block clears lookupInProgress on every path inside the try, including
        /// exceptions.
        /// </summary>
        public async Task<ItemEntryResult> ResolveAsset(
            IAction action,
            Tag tag,
            string serialNumber = null,
            AssetEntry lastAsset = null,
            bool returnsOnly = false,
            IBarcodeScanner barcodeScanner = null,
            IEnumerable<AssetEntry> previousAssetEntries = null,
            bool fetchContainerChildren = false,
            bool isShip = false,
            bool notifyUser = true)
        {
            //remove prefix if there is one
            if (tag?.Value != null)
            {
                // Changes the caller's Tag object in place, so the stripped value is also what
                // later steps and the caller see.
                tag.Value = tag.Value.ExtractAssetTagFromTagUri(
                    deviceConfig.TagParamInUriTypeAssetTags);
            }

            // ignore if a lookup is currently running that we can't await
            // this is important when performing lookups after a secondary workflow that take a few seconds to complete
            if (lookupInProgress)
            {
                // This return sits before the try block, so the finally does not run and the flag
                // owned by the running lookup stays set.
                return new ItemEntryResult()
                {
                    ErrorMessage = LocalizableStrings.AssetLookupInProgressMessage
                };
            }

            try
            {
                // lookup asset
                lookupInProgress = true;
                errorMessage = null;
                // Must be set before any path reaches ValidateAssetHasClassification, which reads
                // it through FailureToClassifyErrorMessage.
                isAssetScanned = tag != null && tag.EntryMethod == EntryMethod.Scanned;

                var value = tag?.Value;
                // The action's pre-check runs only when there is something to check. A call with
                // neither a tag value nor a serial number goes straight to the lookup, and a null
                // history is replaced by an empty list.
                if (value.HasValue() || serialNumber.HasValue())
                {
                    var validationResult =
                        await action.ShouldResolveAsset(value, serialNumber,
                                                        previousAssetEntries ?? new List<AssetEntry>(), adapter);

                    if (validationResult.IsInvalid)
                    {
                        return new ItemEntryResult()
                        {
                            ErrorMessage = validationResult.ErrorMessage
                        };
                    }
                }

                // check to see if the app config is requiring assets to be known for this action
                // if it is, we need to ensure that this lookup does not allow for unknowns
                if (!options.RequireAssetToBeFound && deviceConfig.ActionsRequiringKnownAssetsTAMobile7.HasValue())
                {
                    // The config holds comma-separated action ids. For example, with "3,7" and
                    // ActionId 7 the option is switched on. The change is written into the shared
                    // options object, so it stays on for later calls on this instance, and an
                    // entry that is not an integer makes Convert.ToInt32 throw.
                    if (deviceConfig.ActionsRequiringKnownAssetsTAMobile7.Split(',').Select(p => Convert.ToInt32(p))
                                    .Contains(action.ActionId))
                    {
                        options.RequireAssetToBeFound = true;
                    }
                }

                var assetLookupService = AssetLookupService.Value;
                // The first argument is passed as null, and every other input of this call is
                // forwarded to the lookup service.
                var itemEntryResult = await assetLookupService.LookupAsset(
                    null, tag, serialNumber, action, lastAsset,
                    returnsOnly, barcodeScanner, fetchContainerChildren, isShip, notifyUser);

                if (itemEntryResult == null)
                {
                    // A missing lookup result becomes a general error; a result that carries its
                    // own error is passed back unchanged just below.
                    return new ItemEntryResult()
                    {
                        ErrorMessage = LocalizableStrings.AssetLookupGeneralErrorMessage
                    };
                }

                if (itemEntryResult.HasError)
                {
                    return itemEntryResult;
                }

                // handle server flag
                var error = await HandleServerFlag(action, itemEntryResult, tag);
                // HandleServerFlag returns null to continue, or a message when the server step
                // failed or the user declined a prompt.
                if (error != null)
                {
                    return new ItemEntryResult(error, false);
                }

                // The temporary tag rules apply only to assets that have a tag value; serial-only
                // assets skip this block.
                if (itemEntryResult.Asset.TagValueOrDefault().HasValue())
                {
                    TemporaryTagValidationResult validationResult = validTemporaryTagForActionSpec.IsSatisfiedBy(
                        new TemporaryTagEntry() { AllowedTypes = action.TemporaryTagTypesAllowed,
                                                 TagValue = itemEntryResult?.Asset?.TagValueOrDefault() }) as TemporaryTagValidationResult;

                    // When the tag matched an allowed temporary type, or failed the rule, the
                    // asset records the matched type, or None if no type matched. Only the failed
                    // case stops resolution, using the specification's error message.
                    if (validationResult.TemporaryTagMatched || validationResult?.IsInvalid == true)
                    {
                        itemEntryResult.Asset.TemporaryTagType = validationResult.MatchedTagType ??
                                                                 TemporaryTagType.None;

                        if (validationResult?.IsInvalid == true)
                        {
                            return new ItemEntryResult(validTemporaryTagForActionSpec.ErrorMessage, false);
                        }
                    }

                    // On an add-new action that already recorded a temporary tag type, that type
                    // is kept; in every other case the action takes this scan's match, or None.
                    if (action is not BaseAddNewAction || action.TemporaryTypeTagScanned == TemporaryTagType.None)
                    {
                        action.TemporaryTypeTagScanned = validationResult?.MatchedTagType ?? TemporaryTagType.None;
                    }
                }

                // Checks the track number range on the asset returned by the lookup. The same
                // check runs again below, because a classification strategy can replace the asset.
                if (!options.DisableTrackNumRangeValidation && itemEntryResult.Asset.TagValueOrDefault().HasValue() &&
                    !rangedTrackNumRuleSpec.IsSatisfiedBy(itemEntryResult.Asset))
                {
                    return new ItemEntryResult(rangedTrackNumRuleSpec.ErrorMessage, false);
                }

                // verify that this asset is valid for this action
                var assetValidationResult = await action.AssetEntryIsValidForAction(itemEntryResult.Asset, previousAssetEntries, adapter);
                // The action has the final say on whether this asset fits it, given the assets
                // already entered.
                if (assetValidationResult.IsInvalid)
                {
                    return GetAssetEntryErrorResult(assetValidationResult.ErrorMessage);
                }

                // A false result gives the fixed AssetNotAdded message rather than a message from
                // the validator.
                if (!await new PressureUnderfillValidator(adapter).IsSatisfiedBy(itemEntryResult, action, options))
                {
                    return GetAssetEntryErrorResult(LocalizableStrings.AssetNotAdded);
                }

                // The factory may return null, which means this options set has no classification
                // step and the looked-up asset is used as it is.
                var strategy = AssetClassificationStrategyFactory.CreateAssetClassificationStrategy(
                    options.AssetClassificationStrategy, adapter, options);
                if (strategy != null)
                {
                    if (itemEntryResult.Asset == null)
                    {
                        return GetAssetEntryErrorResult(itemEntryResult?.ErrorMessage);
                    }
                    // The strategy can return a new result with a different asset, no asset, or an
                    // error, so the result is checked again right after.
                    itemEntryResult =
                        await strategy.ClassifyAsset(itemEntryResult.Asset, tag, serialNumber, action, lastAsset,
                                                     returnsOnly, barcodeScanner, notifyUser);
                }

                if (itemEntryResult?.Asset == null)
                {
                    return GetAssetEntryErrorResult(itemEntryResult?.ErrorMessage);
                }

                // Repeats the range check on the asset that came out of classification, for the
                // reason given at the first check.
                if (!options.DisableTrackNumRangeValidation && itemEntryResult.Asset.TagValueOrDefault().HasValue() &&
                    !rangedTrackNumRuleSpec.IsSatisfiedBy(itemEntryResult.Asset))
                {
                    return new ItemEntryResult(rangedTrackNumRuleSpec.ErrorMessage, false);
                }

                // For unknown assets on paperless delivery without online lookup, the entered
                // product code name is stored as custom asset info 1446 instead of offering
                // secondary add-new. The two branches never both run on one asset.
                if (ShouldAddOriginalEnteredProductCodeCai(action, itemEntryResult.Asset))
                {
                    if (itemEntryResult.Asset.ProductCode is { IsValid: true })
                    {
                        itemEntryResult.Asset.UpdateOrAddCustomAssetInfoValue(1446,
                                                                 itemEntryResult.Asset.ProductCode.Name);
                    }
                }
                else if (ShouldPerformSecondaryAddNew(itemEntryResult))
                {
                    // Passes the action's current assets so the secondary workflow can see them. A
                    // cancelled workflow comes back as a result without an asset and is turned
                    // into an error just below.
                    itemEntryResult = await PerformSecondaryAddNew(
                        itemEntryResult, tag, serialNumber, barcodeScanner, action.Assets,
                        isShip: isShip, notifyUser: notifyUser);
                    if (itemEntryResult?.Asset == null)
                    {
                        return GetAssetEntryErrorResult(itemEntryResult?.ErrorMessage);
                    }
                }

                // Ship-only and return-only modes override whatever IsShip value the lookup or
                // workflow set; other modes keep it.
                if (options.EntryMode == AssetEntryMode.ShipOnly)
                {
                    itemEntryResult.Asset.IsShip = true;
                }
                else if (options.EntryMode == AssetEntryMode.ReturnOnly)
                {
                    itemEntryResult.Asset.IsShip = false;
                }

                var assetEntry = itemEntryResult.Asset;
                // On failure the check has already put the message into errorMessage, and the
                // parameterless overload picks it up.
                if (!ValidateAssetHasClassification(assetEntry.ProductCode))
                {
                    return GetAssetEntryErrorResult();
                }

                // A false result is reported as an expired last test date. Note that the
                // specification receives AppData.CurrentAction, not the action parameter.
                var isSafeAssetCheckRequired = safeAssetSpecification.IsSatisfiedBy(itemEntryResult.Asset, isShip,
                                                                                    AppData.CurrentAction);
                if (!isSafeAssetCheckRequired)
                {
                    errorMessage = LocalizableStrings.AssetLastTestDateHasPassed;
                    return GetAssetEntryErrorResult();
                }

                // Only containers that have an AssetId go through the child checks, and only when
                // the options allow container validation; all other assets skip to the final
                // result.
                if (options.CanValidateContainers
                    && itemEntryResult.Asset is ContainerEntry containerEntry
                    && containerEntry.AssetId.HasValue)
                {
                    return await ValidateContainerAndChildren(containerEntry);
                }
                // The result is rebuilt with ServerFlag.None. HasNotified is carried over so the
                // caller knows whether the user was already prompted or alerted.
                return
                    new ItemEntryResult(itemEntryResult.Asset, ServerFlag.None)
                    {
                        HasNotified = itemEntryResult.HasNotified
                    };
            }
            finally
            {
                lookupInProgress = false;
            }
        }

        /// <summary>
        /// Every condition must hold: online lookup enabled, secondary add-new allowed, a tag value
        /// that was scanned rather than typed, an unknown asset, and a track number inside the
        /// configured range. For example, an unknown asset whose tag was typed in returns false,
        /// and no prompt is shown.
        /// </summary>
        private bool ShouldPerformSecondaryAddNew(ItemEntryResult itemEntryResult)
        {
            return !AssetLookupService.Value.IsOnlineLookupDisabled &&
                   options.AllowSecondaryAddNew
                   && itemEntryResult.Asset.TagValueOrDefault().HasValue()
                   && itemEntryResult.Asset?.Tag?.EntryMethod == EntryMethod.Scanned
                   && itemEntryResult.Asset.IsUnknownAsset()
                   && rangedTrackNumRuleSpec.IsSatisfiedBy(itemEntryResult.Asset);
        }

        /// <summary>
        /// Returns true only for unknown assets on a delivery action that is not a
        /// SimpleDeliveryAction, when delivery secondary add-new and paperless delivery are on and
        /// online lookup for paperless delivery is off. Shipped assets are excluded when electronic
        /// guide numbers are in use.
        /// </summary>
        private bool ShouldAddOriginalEnteredProductCodeCai(IAction action, AssetEntry assetEntry)
        {
            if (assetEntry.IsKnownAsset())
            {
                return false;
            }

            if (deviceConfig.IsUsingElectronicGuideNumbers && assetEntry.IsShip)
            {
                return false;
            }
            if (action is SimpleDeliveryAction)
            {
                return false;
            }
            return action is DeliveryAction
                && deviceConfig.DeliveryEnableSecondaryAddNew
                && deviceConfig.IsPaperlessDeliveryFeatureEnabled
                && !deviceConfig.EnableOnlineLookupForPaperlessDelivery;
        }

        /// <summary>
        /// Alerts the user when notifyUser is set, pauses the scanner and asks whether to add the
        /// unknown asset. On yes it runs the secondary add-new workflow and saves a record of it;
        /// on no it restarts the scanner and returns the original result unchanged. On the yes path
        /// the scanner is not restarted here.
        /// </summary>
        private async Task<ItemEntryResult> PerformSecondaryAddNew(
            ItemEntryResult itemEntryResult, Tag tag, string serialNumber,
            IBarcodeScanner barcodeScanner = null, IEnumerable<AssetEntry> otherAssetsOnAction = null,
            bool isShip = false, bool notifyUser = true)
        {
            // The prompt names the asset by its display name, falling back to the tag value and
            // then to the serial number.
            var displayName = itemEntryResult.Asset?.DisplayName ?? tag?.Value ?? serialNumber;
            if (notifyUser)
            {
                adapter.PlaySound(Sound.ClassificationNeeded);
                vibrationProvider.VibrateSelectionNeeded();
            }

            if (barcodeScanner != null)
            {
                await barcodeScanner.Pause();
            }

            if (await adapter.ConfirmAsync(
                    LocalizableStrings.SecondaryAddNewPromptTitle,
                    LocalizableStrings.SecondaryAddNewPromptMessage.FormatUsing(displayName),
                    LocalizableStrings.Yes, LocalizableStrings.No))
            {
                // The saved record's start time is the asset's entry time, taken before the
                // workflow runs.
                var started = itemEntryResult.Asset.EnteredAt;
                var primaryAction = AppData.CurrentAction;
                // The product code comes from the current primary action's data, and the other
                // assets are copied into a list so the workflow gets a snapshot of them.
                var request = new SecondaryAddNewRequest()
                {
                    Asset = itemEntryResult.Asset,
                    ProductCode = primaryAction.GetActionData<ProductCode>(ActionDataType.ProductCode),
                    OtherAssetsOnAction = otherAssetsOnAction?.ToList()
                };
                var lastAsset = await navigationProvider.StartSecondaryWorkflow<SecondaryAddNewResult>(
                    adapter, SecondaryWorkflowType.SecondaryAddNew, options: null, data: request);
                if (lastAsset != null)
                {
                    // The new asset takes the caller's ship flag, and HasNotified is set because
                    // the user has just been through the workflow.
                    lastAsset.Asset.IsShip = isShip;
                    itemEntryResult = new ItemEntryResult(lastAsset.Asset, ServerFlag.None) {HasNotified = true};
                }
                else
                {
                    itemEntryResult = new ItemEntryResult(LocalizableStrings.SecondaryAddNewCancelled, false);
                }

                // The record is saved whether the workflow produced an asset or was cancelled; in
                // the cancelled case lastAsset is null.
                await SecondaryWorkflowPersistence.SaveSecondaryAddNewRecord(adapter, lastAsset, started, primaryAction);
            }
            else if (barcodeScanner != null)
            {
                await barcodeScanner.Start();
            }

            return itemEntryResult;
        }

        /// <summary>
        /// Handles two sort-container server flags by asking the user and calling the containers
        /// service. It returns null to let resolution continue, or a message that ends it; any
        /// other flag, or a null result, falls through to null.
        /// </summary>
        private async Task<string> HandleServerFlag(IAction action, ItemEntryResult itemEntryResult, Tag tag)
        {
            switch (itemEntryResult?.ServerFlag)
            {
                case ServerFlag.SortContainerAssetConfirmMove:
                {
                    if (await adapter.ConfirmAsync(LocalizableStrings.ConfirmMoveAssetTitle,
                                                   LocalizableStrings.ConfirmMoveAssetMessage,
                                                   LocalizableStrings.Yes, LocalizableStrings.No))
                    {
                        string error = null;
                        // The work runs inside a progress indicator whose delegate cannot return a
                        // value, so the failure message is captured in the local variable error
                        // and checked after the delegate finishes.
                        await adapter.ShowProgressIndicatorFor(async () =>
                        {
                            var apiResponse = await containersService.AddAssetToContainerSort(
                                action.CastAs<BaseSortContainerAction>(), tag?.Value, confirmMove: true);
                            if (apiResponse.IsInvalid)
                            {
                                error = apiResponse.ServerErrorOr(LocalizableStrings.MoveAssetErrorMessage);
                            }
                        });

                        if (error.HasValue())
                        {
                            return error;
                        }

                        // Clearing the flag marks the move as done on the result that continues
                        // through the pipeline.
                        itemEntryResult.ServerFlag = ServerFlag.None;
                    }
                    else
                    {
                        // Declining the move ends resolution with a cancellation message rather
                        // than adding the asset.
                        return LocalizableStrings.MoveCancelledMessage;
                    }

                    break;
                }
                case ServerFlag.SortContainerConfirmContainerSwitch:
                {
                    if (await adapter.ConfirmAsync(LocalizableStrings.ConfirmSwitchContainerTitle,
                                                   LocalizableStrings.ConfirmSwitchContainerMessage,
                                                   LocalizableStrings.Yes, LocalizableStrings.No))
                    {
                        string error = null;
                        await adapter.ShowProgressIndicatorFor(async () =>
                        {
                            // The lookup uses the session's default location; .Value requires that
                            // location to be set.
                            var locationId = preferencesManager.AuthenticationSession.DefaultLocationTId.Value;
                            var apiResponse = await containersService.GetContainerForSort(
                                action.ActionId, tag?.Value, locationId);
                            if (apiResponse.IsInvalid)
                            {
                                error = apiResponse.ServerErrorOr(LocalizableStrings.SwitchContainerErrorMessage);
                            }
                            else
                            {
                                // The scanned asset becomes the action's current container; the as
                                // cast gives null when the lookup result is not a ContainerEntry.
                                var scanContainer = itemEntryResult.Asset as ContainerEntry;

                                var containerAction = action.CastAs<BaseSortContainerAction>();

                                containerAction.Container = scanContainer;

                                // showPrompt first means that the container has children and its
                                // use is changing, and then that the user agreed to remove them.
                                // The restart runs only when both are true.
                                var showPrompt = apiResponse.Data.HasChildren && apiResponse.Data.IsContainerUseChanging;
                                if (showPrompt)
                                {
                                    showPrompt =
                                        await adapter.ConfirmAsync(
                                            LocalizableStrings.ConfirmSortContainerRemoveItemsTitle,
                                            LocalizableStrings.ConfirmSortContainerRemoveItemsFromDifferentAction,
                                            LocalizableStrings.Yes, LocalizableStrings.No);
                                }

                                if (showPrompt)
                                {
                                    eventTracker.TrackEvent("Restart container for different action");
                                    var restartResponse = await containersService.RestartContainer(containerAction);
                                    if (restartResponse.IsInvalid)
                                    {
                                        // A failed restart only shows a toast; it does not set
                                        // error, so the container switch still counts as
                                        // successful.
                                        adapter.ShowToast(restartResponse.ServerErrorOr(LocalizableStrings.UnableToRestartSortError));
                                    }
                                }
                            }
                        });

                        if (error.HasValue())
                        {
                            return error;
                        }

                        itemEntryResult.ServerFlag = ServerFlag.None;
                    }
                    else
                    {
                        // The cancellation message names the tag of the container the action is
                        // still using.
                        var currentContainerId = action.CastAs<BaseSortContainerAction>().Container.TagValueOrDefault();
                        return LocalizableStrings.SwitchCancelledMessage.FormatUsing(currentContainerId);
                    }

                    break;
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the message stored by an earlier check, falling back to the generic add-asset
        /// failure text.
        /// </summary>
        private ItemEntryResult GetAssetEntryErrorResult()
        {
            return new ItemEntryResult(errorMessage.ValueOr(LocalizableStrings.AddAssetFailure), false);
        }

        /// <summary>
        /// Uses the given message, or the generic add-asset failure text when it is null.
        /// </summary>
        private ItemEntryResult GetAssetEntryErrorResult(string error)
        {
            return new ItemEntryResult(error ?? LocalizableStrings.AddAssetFailure, false);
        }

        /// <summary>
        /// A valid product code always passes. A missing or invalid one fails only when the
        /// classification strategy requires a product code or the options demand one, and the
        /// strategy rule is checked first, so its message wins. On failure errorMessage is set.
        /// </summary>
        private bool ValidateAssetHasClassification(ProductCode assetProductCode)
        {
            if (assetProductCode is null
                || assetProductCode.IsInvalid)
            {
                if (options.AssetClassificationStrategy.RequiresProductCode())
                {
                    errorMessage = FailureToClassifyErrorMessage;
                    return false;
                }

                if (options.MustHaveProductCode)
                {
                    errorMessage = LocalizableStrings.AssetMustHaveProductCodeErrorMessage;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Containers without an AssetId are rejected. Returned containers, where IsShip is false,
        /// pass unchanged. Shipped containers get the leave-with-customer prompt, the
        /// classification check on every child and a rebuilt list of not-scanned assets.
        /// </summary>
        private async Task<ItemEntryResult> ValidateContainerAndChildren(ContainerEntry containerEntry)
        {
            if (containerEntry is null || !containerEntry.AssetId.HasValue)
            {
                return GetAssetEntryErrorResult();
            }

            if (containerEntry.IsShip)
            {
                // The flag is the inverse of the answer. For example, a container with no children
                // counts as left with the customer without any prompt, so it is not skipped.
                containerEntry.SkipAddingContainerToRecord = !await ShouldLeaveContainerWithCustomer(containerEntry);

                if (!await ValidateUniqueAssetsInContainer(containerEntry))
                {
                    return GetAssetEntryErrorResult();
                }

                AddNotScannedAssetsInContainer(containerEntry);
            }

            return new ItemEntryResult(containerEntry, ServerFlag.None);
        }

        /// <summary>
        /// Despite its name, this only checks that every child asset in the container has a product
        /// code accepted by ValidateAssetHasClassification. It stops at the first failure, leaving
        /// that failure's message in errorMessage, and a null child list passes.
        /// </summary>
        private async Task<bool> ValidateUniqueAssetsInContainer(ContainerEntry containerEntry)
        {
            if (containerEntry?.AssetsInContainer is null)
            {
                return true;
            }

            foreach (var assetEntry in containerEntry.AssetsInContainer)
            {
                if (!ValidateAssetHasClassification(assetEntry.ProductCode))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// First copies line numbers from the current not-scanned entries onto the container's
        /// not-scanned records that have the same product code. Then it clears the entries and
        /// rebuilds them from the records that still have quantity left. For example, original 5
        /// and delivered 2 gives an entry of 3, while 5 and 5 is dropped.
        /// </summary>
        private void AddNotScannedAssetsInContainer(ContainerEntry containerEntry)
        {
            if (containerEntry?.Container?.ContainerNotScannedAssets != null && containerEntry.NotScannedAssetsInContainer != null)
            {
                foreach (var nsAsset in containerEntry.NotScannedAssetsInContainer)
                {
                    // Only the first record with a matching product code id gets the line number;
                    // any other records with that code keep theirs.
                    var deletedNsAsset = containerEntry.Container.ContainerNotScannedAssets
                                                       .FirstOrDefault(nsa => nsa.ProductCodeId == nsAsset.ProductCode.Id);
                    if (deletedNsAsset is not null)
                    {
                        deletedNsAsset.LineNumber = nsAsset.LineNumber;
                    }

                }
            }

            // The rebuild starts from an empty list, so entries already in it are replaced rather
            // than added to.
            containerEntry?.NotScannedAssetsInContainer.Clear();
            if (containerEntry?.Container?.ContainerNotScannedAssets is null)
            {
                return;
            }

            foreach (var nsAsset in containerEntry.Container.ContainerNotScannedAssets
                                                  .Where(ns => ns.OriginalQuantity > ns.DeliveredQuantity))
            {
                GroupNotScannedAssetInContainerByOwnerFlag(containerEntry, nsAsset);
            }
        }

        /// <summary>
        /// Adds one not-scanned entry for each owner flag and quantity pair, marked as shipped and
        /// in a container, stamped with the current UTC time, and keeping the record's line number
        /// and product code.
        /// </summary>
        private void GroupNotScannedAssetInContainerByOwnerFlag(ContainerEntry containerEntry,
                                                                ContainerNonHolderNSAsset nsAsset)
        {
            foreach (var result in GetOrderItemOwnerFlagsForNsAssets(nsAsset))
            {
                var nSAsset = new NotScannedAssetEntry
                {
                    ProductCode = productCodeRepository.Get(nsAsset.ProductCodeId),
                    OrderItemOwnerFlag = result.OrderItemOwnerFlag,
                    Quantity = result.Quantity,
                    IsShip = true,
                    EnteredAt = DateTime.UtcNow,
                    IsInContainer = true,
                    LineNumber = nsAsset.LineNumber
                };
                containerEntry.NotScannedAssetsInContainer.Add(nSAsset);
            }
        }

        /// <summary>
        /// Remaining quantity is original minus delivered. The owner flag comes from the order line
        /// item when exactly one selected line item has this product code. Otherwise the repository
        /// decides: with no flags the flag is null, with one flag it is that flag, and with more it
        /// is the default flag. Every branch returns a single pair that holds the full remaining
        /// quantity.
        /// </summary>
        private List<OwnerFlagQuantity> GetOrderItemOwnerFlagsForNsAssets(
            ContainerNonHolderNSAsset nsAsset)
        {
            var quantityRemaining = nsAsset.OriginalQuantity - nsAsset.DeliveredQuantity;
            // Filters the line items that were loaded once; zero or several matches both fall
            // through to the repository branches below.
            var lineItems = orderLineItems.Value.Where(li => li.ProductCode.Id == nsAsset.ProductCodeId);
            if (lineItems.HasSingleItem())
            {
                var ownerFlag = lineItems.Single().OrderItemOwnerFlag;
                return new List<OwnerFlagQuantity>() {new OwnerFlagQuantity(ownerFlag, quantityRemaining)};
            }

            var ownerFlagCount = ownerFlagRepository.CountOwnerFlags();
            if (ownerFlagCount == 0)
            {
                return new List<OwnerFlagQuantity>() {new OwnerFlagQuantity(null, quantityRemaining)};
            }

            if (ownerFlagCount == 1)
            {
                return new List<OwnerFlagQuantity>()
                {
                    new OwnerFlagQuantity(ownerFlagRepository.GetAll().First(), quantityRemaining)
                };
            }

            return new List<OwnerFlagQuantity>()
            {
                new OwnerFlagQuantity(ownerFlagRepository.GetDefaultOwnerFlag(), quantityRemaining)
            };
        }

        /// <summary>
        /// A container without children counts as left with the customer and is never prompted for.
        /// Otherwise the user is alerted and asked, using the container's tag value in the message.
        /// </summary>
        private async Task<bool> ShouldLeaveContainerWithCustomer(ContainerEntry containerEntry)
        {
            if (!containerEntry.HasChildren)
            {
                return true;
            }

            adapter.PlaySound(Sound.SelectionNeeded);
            vibrationProvider.VibrateSelectionNeeded();

            var promptMessage = LocalizableStrings.LeaveContainerWithCustomer.FormatUsing(containerEntry.Tag.Value);
            return await adapter.ConfirmAsync(LocalizableStrings.ContainerDelivery, promptMessage,
                                              LocalizableStrings.Yes, LocalizableStrings.No);
        }

        /// <summary>
        /// Builds the text shown for the last entered asset: its display name, plus the product
        /// code name on a second line when the asset has a valid code with a non-empty name. For
        /// example, "ABC123" with code name "OX-20" gives "ABC123\nOX-20", and a null asset gives
        /// null.
        /// </summary>
        public string FormatLastAssetInfo(AssetEntry lastEnteredAsset, bool showEmptyProductCodeIfApplicable)
        {
            if (lastEnteredAsset is null)
            {
                return null;
            }

            var formatted = lastEnteredAsset.DisplayName;
            var productCode = lastEnteredAsset.ProductCode;
            if (productCode is null || productCode.IsInvalid)
            {
                return formatted;
            }

            // When the flag is set, the name comes from the delivery resolver's display product
            // code for the asset rather than from the asset's own code, and it may be missing.
            var name = showEmptyProductCodeIfApplicable
                                            ? deliveryProductCodeResolverService.GetDisplayProductCodeFor(lastEnteredAsset)?.Name
                                            : lastEnteredAsset.ProductCode.Name;
            if (name.HasValue())
            {
                formatted += $"\n{name}";
            }

            return formatted;
        }

        /// <summary>
        /// Used only to fill the lazy orderLineItems field. When the current action is not a
        /// delivery action it gives an empty list, which sends every owner flag choice to the
        /// repository.
        /// </summary>
        private static IEnumerable<OrderLineItem> GetOrderLineItems()
        {
            var deliveryAction = AppData.CurrentAction as DeliveryAction;
            if (deliveryAction is null)
            {
                return new List<OrderLineItem>();
            }

            return deliveryAction
                .GetSelectedOrderLineItems(GetLineItemsParameters.SortedAssetsOnlyWithDisplayProductCode);
        }

        /// <summary>
        /// The wording depends on isAssetScanned from the ResolveAsset call now running.
        /// </summary>
        private string FailureToClassifyErrorMessage
        {
            get
            {
                if (!isAssetScanned)
                {
                    return LocalizableStrings.FailureToClassifyManualEntryMessage;
                }

                return LocalizableStrings.FailureToClassifyScanMessage;
            }
        }
    }
}
