/*
 * Runs a secondary workflow step for entering an asset by hand through a tag or a serial number,
 * and returns the chosen asset as its result. Entry, asset matching and the continue flag are
 * handled by a component controller. Its callbacks read and write a shared key-field facade, which
 * holds the current tag, serial, entry type, possible matches and selected asset. InitializeAsync
 * creates that component, so refreshes, validation, network events and scans rely on it having run
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class
        ManualAssetEntryCollectBarcodeAndSerialController : BaseSecondaryWorkflowController<
            IManualAssetEntryCollectBarcodeAndSerialAdapter, ManualAssetEntryCollectBarcodeAndSerialController>
    {
        /// <summary>
        /// Stays null until InitializeAsync assigns it, and every override below that touches it
        /// dereferences it directly.
        /// </summary>
        private CollectBarcodeAndSerialWithKeyFieldsComponentController _componentController;
        private readonly Core.SecondaryWorkflowKeyFieldFacade _keyFieldFacade;

        public ManualAssetEntryCollectBarcodeAndSerialController(
            IManualAssetEntryCollectBarcodeAndSerialAdapter adapter) :
            base(adapter)
        {
            // Holds the state for this step, and every callback in the component options reads or
            // writes through it.
            _keyFieldFacade = new Core.SecondaryWorkflowKeyFieldFacade(Adapter);
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;

            await base.InitializeAsync();

            Adapter.ViewTitle = LocalizableStrings.ViewTitleManualAssetEntryCollectBarcodeAndSerial;

            // Manual entry is configured here with on-screen scanning disabled, no required tag
            // scan, and only TemporaryTagType.None accepted. Key-field entry is skipped once a tag
            // has a value, and asset choice is skipped when the facade lists no possible assets.
            _componentController = new CollectBarcodeAndSerialWithKeyFieldsComponentController(
                Adapter.CollectBarcodeAndSerialComponent,
                Adapter,
                new CollectBarcodeAndSerialWithKeyFieldsOptions
                {
                    CanContinue = b => { Adapter.CanContinue = b; },
                    DisableScanning = true,
                    EntryTypeUpdated = entryType => { _keyFieldFacade.AssetEntryType = entryType; },
                    GetCurrentEntryType = () => _keyFieldFacade.AssetEntryType,
                    GetCurrentSerialNumber = () => _keyFieldFacade.CurrentSerialNumber,
                    GetCurrentTag = () => _keyFieldFacade.CurrentTag,
                    IsAssetChoiceUnnecessary = () => _keyFieldFacade.PossibleAssets.None(),
                    IsKeyFieldEntryUnnecessary = () => _keyFieldFacade.CurrentTag.TagValueOrDefault().HasValue(),
                    MustScanTag = false,
                    SerialNumberUpdated = UpdateSerial,
                    TagUpdated = UpdateTag,
                    TemporaryTagTypesAllowed = new() {TemporaryTagType.None},
                    ValidateAndLoadPossibleAssetMatches = _keyFieldFacade.ValidateAndLoadPossibleAssetMatches
                });

            _componentController.Initialize();
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            _componentController.Refresh();
        }

        protected override Task BeforeNextAsync()
        {
            // A present tag value makes the key fields unneeded, so they are cleared before moving
            // on; the null check tolerates an absent collection.
            if (_keyFieldFacade.CurrentTag.TagValueOrDefault().HasValue())
            {
                _keyFieldFacade.KeyFields?.Clear();
            }

            // When the serial passes HasSingleItem, any previously selected asset is dropped
            // before the base step runs.
            if (_keyFieldFacade.CurrentSerialNumber.HasSingleItem())
            {
                _keyFieldFacade.SelectedAsset = null;
            }

            return base.BeforeNextAsync();
        }

        protected override async Task<bool> ValidateNextAsync()
        {
            // The component's own checks run first, and a failure there stops the step before the
            // duplicate check.
            if (!await _componentController.ValidateNextAsync())
            {
                return false;
            }

            var currentTag = _keyFieldFacade.CurrentTag.TagValueOrDefault();

            // A match needs the existing asset to carry a tag value, so assets without tags never
            // count as duplicates of the current entry.
            if (_keyFieldFacade.ExistingAssets.Any(a => a.TagValueOrDefault().HasValue() && a.TagValueOrDefault() == currentTag))
            {
                Adapter.ShowToast(LocalizableStrings.AssetAlreadyAdded.FormatUsing(currentTag));
                return false;
            }

            return true;
        }

        protected override object GetResult()
        {
            // The result is a one-element list wrapping the selected asset with ServerFlag.None.
            var assetEntry = AssetEntry.FromAssetSearchResult(_keyFieldFacade.SelectedAsset, false);
            return new List<ItemEntryResult> {new ItemEntryResult(assetEntry, ServerFlag.None)};
        }

        protected override async Task OnNetworkConnected()
        {
            await base.OnNetworkConnected();
            // Connectivity changes can affect whether entry is valid, so the component re-checks
            // after each change.
            _componentController.Validate();
        }

        protected override async Task OnNetworkDisconnected()
        {
            await base.OnNetworkDisconnected();
            _componentController.Validate();
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            await _componentController.HardwareScanReceived(value, tagType);
        }

        private void UpdateSerial(string updatedSerial)
        {
            // The serial is scrubbed before it is stored, and the continue flag is then
            // recomputed.
            _keyFieldFacade.CurrentSerialNumber = updatedSerial.ScrubAsSerialNumber();
            Validate();
        }

        private void UpdateTag(ScannedItem updatedTag)
        {
            // A tag with no value is stored as null, so later checks treat it the same as having
            // no tag.
            _keyFieldFacade.CurrentTag = updatedTag.TagValueOrDefault().HasValue() ? updatedTag : null;
            Validate();
        }

        private void Validate()
        {
            // A tag value alone allows continuing, whatever the serial holds. Without one,
            // continuing depends only on the serial having a value.
            if (_keyFieldFacade.CurrentTag.TagValueOrDefault().HasValue())
            {
                Adapter.CanContinue = true;
            }
            else
            {
                Adapter.CanContinue = _keyFieldFacade.CurrentSerialNumber.HasValue();
            }
        }
    }
}
