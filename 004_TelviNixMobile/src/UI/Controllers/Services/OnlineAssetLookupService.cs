/*
 * Looks up an asset online from a tag or serial number and turns the outcome into an
 * ItemEntryResult that either carries an error message or describes the entry to add. LookupAsset
 * runs the configured lookup strategy behind a progress indicator, handles empty, ambiguous and
 * invalid results, and can re-derive the ship or return direction through an optional evaluator.
 * The asset's use state is then checked against a specification built for the action, recursing
 * into container children. The specification is cached in instance fields, so consecutive lookups
 * with the same action and direction reuse it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies;

namespace TelviNix.Mobile.UI.Controllers.Services
{
    public class OnlineAssetLookupService : IAssetLookupService
    {
        private readonly IAdapter adapter;
        private readonly IOnlineAssetLookupStrategy lookupStrategy;
        /// <summary>
        /// When true, a lookup that finds nothing is rejected instead of falling back to an entry
        /// built from the typed tag and serial.
        /// </summary>
        private readonly bool requireAssetToBeFound;
        /// <summary>
        /// Optional; when null, the isShip passed by the caller is used unchanged for use-state
        /// checks and mapping.
        /// </summary>
        private readonly PaperlessDeliveryAssetDirectionEvaluator assetDirectionEvaluator;

        private readonly AssetSearchResultMapper assetSearchResultMapper;
        private readonly DeviceConfig deviceConfig;
        private readonly SettingsRepository settingsRepository;
        private readonly IPreferencesManager preferencesManager;
        private readonly IVibrationProvider vibrationProvider;
        private readonly AssetNoteRepository assetNoteRepository;
        private readonly UseStateRepository useStateRepository;

        /// <summary>
        /// Cache of the last built specification and the action and return flag it was built for;
        /// ValidateAssetUseState rebuilds it only when either key changes.
        /// </summary>
        private IActionUseStateSpecification actionUseStateSpecification;
        private IAction actionUseStateSpecificationAction;
        private bool actionUseStateSpecificationIsReturn;

        /// <summary>
        /// Only the first four arguments come from the caller; every other dependency is resolved
        /// from the IoC container here, so they must be registered before construction.
        /// </summary>
        public OnlineAssetLookupService(IAdapter adapter, IOnlineAssetLookupStrategy lookupStrategy, bool requireAssetToBeFound, PaperlessDeliveryAssetDirectionEvaluator assetDirectionEvaluator = null)
        {
            this.adapter = adapter;
            this.lookupStrategy = lookupStrategy;
            this.requireAssetToBeFound = requireAssetToBeFound;
            this.assetDirectionEvaluator = assetDirectionEvaluator;

            assetSearchResultMapper = IoC.Resolve<AssetSearchResultMapper>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            settingsRepository = IoC.Resolve<SettingsRepository>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            vibrationProvider = IoC.Resolve<IVibrationProvider>();
            assetNoteRepository = IoC.Resolve<AssetNoteRepository>();
            useStateRepository = IoC.Resolve<UseStateRepository>();
        }

        public bool IsOnlineLookupDisabled
        {
            get
            {
                // If the lookup strategy requires online lookup to work, then never disable online lookup
                if (lookupStrategy.OnlineLookupRequired)
                {
                    return false;
                }

                if (!deviceConfig.EnableAssetLookupOnTAMobile7)
                {
                    return true;
                }

                // Reached only when the device allows lookup, so the server-side toggle can still
                // turn it off.
                var toggles = settingsRepository.GetFeatureToggles();
                return toggles.DisableAssetLookup;
            }
        }

        public async Task<ItemEntryResult> LookupAsset(
            int? assetId,
            Tag tag,
            string serialNumber,
            IAction action,
            AssetEntry lastAsset,
            bool returnsOnly = false,
            IBarcodeScanner barcodeScanner = null,
            bool includeContainerChildren = false,
            bool isShip = false,
            bool notifyUser = true
        )
        {
            // The whole lookup runs under a progress indicator, and its result, including null, is
            // returned straight to the caller.
            return await adapter
                .ShowProgressIndicatorFor(async () =>
                    {
                        try
                        {
                            if (barcodeScanner != null)
                            {
                                // Pausing stops new scans from arriving mid-lookup; the finally
                                // block restarts the scanner on every exit path, including early
                                // returns and exceptions.
                                await barcodeScanner.Pause();
                            }

                            if (notifyUser)
                            {
                                adapter?.PlaySound(Sound.LookupStarted);

                                if (preferencesManager.VibrationEnabled)
                                    vibrationProvider?.ShortVibrate();
                            }

                            var lookupResult = await lookupStrategy.Execute(tag, serialNumber, action, includeContainerChildren, isShip);

                            if (lookupResult.IsInvalid)
                            {
                                // An invalid result gives an error only when the server sent a
                                // message; otherwise the caller receives null and nothing is
                                // added.
                                return lookupResult.HasSeverErrorMessage
                                    ? new ItemEntryResult(lookupResult.ErrorMsg, false)
                                    : null;
                            }

                            if (lookupResult.Data == null || lookupResult.Data.Count == 0)
                            {
                                // With no data, a strategy that needs the server or a service that
                                // requires a match fails, preferring a server error over the local
                                // not-found text; otherwise the entry is built from the user's own
                                // input.
                                if (lookupStrategy.OnlineLookupRequired)
                                {
                                    return new ItemEntryResult(lookupResult.ServerErrorOr(LocalizableStrings.AssetLookupAssetNotFoundMessage), false);
                                }

                                if (requireAssetToBeFound)
                                {
                                    return new ItemEntryResult(lookupResult.ServerErrorOr(LocalizableStrings.AssetLookupAsseNotFoundRequiredAssetMessage),
                                        false);
                                }

                                return ItemEntryResult.FromInput(tag, serialNumber, isShip, assetNoteRepository);
                            }

                            // Had serial, but not tag, so it was found by serial
                            var foundBySerial = serialNumber.HasValue() && (tag?.Value == null || tag.Value.DoesNotHaveValue());

                            // More than one match is treated as ambiguous and rejected, so Single
                            // below always sees exactly one item.
                            if (lookupResult.Data.Count > 1)
                            {
                                return new ItemEntryResult(LocalizableStrings.AssetLookupMoreThanOneAssetFoundMessage, false);
                            }

                            var asset = lookupResult.Data.Single();
                            var isTransferFromRelatedHolder = false;

                            if (assetDirectionEvaluator != null)
                            {
                                var assetInfo = PaperlessDeliveryAssetDirectionEvaluator.AssetInfo
                                    .MapFrom(asset);

                                var assetDeliveryDirection = await assetDirectionEvaluator
                                    .GetStandardAssetDeliveryDirection(assetInfo, action, adapter);

                                // This overrides the caller's isShip: Ship and Transfer count as
                                // shipping, and any other direction counts as a return when use
                                // state is checked.
                                isShip = assetDeliveryDirection == DeliveryDirection.Ship
                                         || assetDeliveryDirection == DeliveryDirection.Transfer;

                                isTransferFromRelatedHolder = assetDeliveryDirection == DeliveryDirection.Transfer;
                            }

                            // The use-state check uses the possibly overridden isShip, so a Ship
                            // or Transfer direction is validated as outgoing and anything else as
                            // a return.
                            var validateAssetUseStateResult = ValidateAssetUseState(asset, action, !isShip);

                            if (!validateAssetUseStateResult.valid)
                            {
                                return new ItemEntryResult(validateAssetUseStateResult.failureMsg, false);
                            }

                            if (asset.ServerMessage.HasValue())
                            {
                                if (asset.IsServerMessageDiscretionary)
                                {
                                    // result is true only when an adapter exists and the user
                                    // picks Don't Add; with no adapter the confirmation is skipped
                                    // and the asset is added.
                                    var result = adapter != null &&
                                                 !await adapter.ConfirmAsync(LocalizableStrings.AddAssetTitle, asset.ServerMessage,
                                                     LocalizableStrings.Add, LocalizableStrings.DontAdd);

                                    if (result)
                                    {
                                        return new ItemEntryResult(LocalizableStrings.AssetNotAdded, false);
                                    }
                                }
                                else
                                {
                                    // A server message that is not discretionary always blocks the
                                    // asset.
                                    return new ItemEntryResult(asset.ServerMessage, false);
                                }
                            }

                            // Reached only when the use state is valid and any server message was
                            // absent or accepted.
                            return assetSearchResultMapper.MapOne(asset, foundBySerial, isShip, isTransferFromRelatedHolder);
                        }
                        finally
                        {
                            if (barcodeScanner != null)
                                await barcodeScanner.Start();
                        }
                    },
                    message: LocalizableStrings.RetrieveAssetDetailsProgressMessage);
        }

        /// <summary>
        /// Returns a tuple rather than throwing, so LookupAsset can surface the failure message as
        /// an ItemEntryResult.
        /// </summary>
        private (bool valid, string failureMsg) ValidateAssetUseState(AssetSearchResult asset, IAction action, bool isReturn)
        {
            if (action == null || asset == null)
            {
                // A missing action or asset is not checked and counts as valid.
                return (valid: true, failureMsg: null);
            }

            if (asset.IsContainer)
            {
                // A container is judged by its children instead of its own use state.
                return ValidateContainerUseState(asset, action, isReturn);
            }

            // The specification is built from the action and isReturn seen, and later lookups
            // reuse it while both stay the same.
            if (actionUseStateSpecification == null
                || actionUseStateSpecificationAction != action
                || actionUseStateSpecificationIsReturn != isReturn)
            {
                actionUseStateSpecification = ActionUseStateSpecificationFactory.SpecificationFor(action, isReturn);
                actionUseStateSpecificationAction = action;
                actionUseStateSpecificationIsReturn = isReturn;
            }

            if (actionUseStateSpecification.IsSatisfiedBy(asset, action))
            {
                return (valid: true, failureMsg: null);
            }

            // Looked up only on failure; if no use state matches, the name is null in the message.
            var useState = useStateRepository.Get(asset.UseStateId);

            // The message names the asset by its tag and the name of its current use state.
            var failureMessage = LocalizableStrings.AssetX0InvalidUseStateX1.FormatUsing(asset.Tag, useState?.Name);

            return (valid: false, failureMsg: failureMessage);
        }

        /// <summary>
        /// Validates each child with the same action and direction, stopping at the first failure.
        /// </summary>
        private (bool valid, string failureMsg) ValidateContainerUseState(AssetSearchResult asset, IAction action, bool isReturn)
        {
            if (asset.ChildItems == null || asset.ChildItems.ItemCount == 0)
            {
                // A container with no children passes.
                return (valid: true, failureMsg: null);
            }
            foreach (var childAsset in asset.ChildItems.Assets)
            {
                // Recursion through ValidateAssetUseState means nested containers are validated
                // down to their leaf assets.
                var validateChildAssetResult = ValidateAssetUseState(childAsset, action, isReturn);
                if (!validateChildAssetResult.valid)
                {
                    // The first invalid child's message is returned as the container's failure;
                    // later children are not checked.
                    return validateChildAssetResult;
                }
            }
            return (valid: true, failureMsg: null);
        }
    }
}
