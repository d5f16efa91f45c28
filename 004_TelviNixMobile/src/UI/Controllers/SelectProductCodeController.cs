/*
 * Lets the user choose a product code for the current action from a searchable list, and controls
 * when they may move on. InitializeAsync reads action options, picks the product-code search from
 * the action id, the device config and a form field, and preselects the code already in the action
 * data. Each selection writes the product code, plus any lot number, into the action data, saves
 * crash recovery and revalidates. Continue therefore needs a valid code and passes through the
 * optional track-number range check. On Next, a changed code in action 13 with assets needs
 * confirmation; otherwise an optional volume check may clear the assets or their volumes.
 */
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectProductCodeController : BaseActionController<ISelectProductCodeAdapter, IAction, SelectProductCodeController>
    {
        private readonly DeviceConfig deviceConfig;
        /// <summary>
        /// The product code held in the action data when the screen opened; ValidateNextAsync
        /// compares it against the final choice.
        /// </summary>
        private ProductCode originalProductCode;
        private SearchableListComponentController searchableListComponent;
        private readonly RangedTrackNumRuleSpecification rangedTrackNumRuleSpecification;

        public SelectProductCodeController(ISelectProductCodeAdapter adapter) : base(adapter)
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            rangedTrackNumRuleSpecification = IoC.Resolve<RangedTrackNumRuleSpecification>();
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            await base.InitializeAsync();

            // The option holds pipe-separated integers, so "4|9" gives 4 and 9. A missing option
            // gives a null filter. Select is lazy, so int.Parse runs only when the sequence is
            // enumerated.
            var productCodeFilter = Action.GetOption<string>("ProductCodeFilter")?
                .Split('|')
                .Select(int.Parse);

            var limitToContainerProductCodes = Action.GetOption<bool>("LimitToContainerProductCodes");

            originalProductCode = Action.GetActionData<ProductCode>(ActionDataType.ProductCode);

            SearchOptions options = null;

            // Action 61 always searches active bulk product codes, and the filter and container
            // options are not used.
            if (Action.ActionId == 61)
            {
                options = SearchOptions.ActiveBulkProductCodes();
            }
            else
            {
                var isFilterForMakingChanges = Action.GetDynamicFormFieldValue(5000127, null);
                // True only when field 5000127 has a value that bool.TryParse reads as true, such
                // as "True". An empty, missing or unparsable value gives false.
                bool makeChanges = isFilterForMakingChanges.HasValue() && bool.TryParse(isFilterForMakingChanges, out var makeChangesValue) && makeChangesValue;

                // All three conditions must hold. If makeChanges is true, action 13 falls through
                // to the general product-code search.
                if (Action.ActionId == 13
                    && deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedEnterInitializableProductCodes
                    && !makeChanges)
                {
                    // Only need initializable product codes when wanting to put an uninitialized tag in service
                    options = SearchOptions.ActiveInitializableProductCodes(AppData.CurrentAction?.ActionId);
                }
                else
                {
                    // The general search receives the container limit and the parsed filter, which
                    // may be null.
                    options = SearchOptions.ActiveProductCodes(AppData.CurrentAction?.ActionId, limitToContainerProductCodes, productCodeFilter);
                }
            }

            searchableListComponent = new SearchableListComponentController(
                                            Adapter.SearchableListComponent,
                                            Adapter,
                                            options);

            // Preselects the product code already stored on the action, or none when its Id is
            // null or no code is stored.
            await searchableListComponent.Initialize(ItemSelected, null, Action.GetActionData<ProductCode>(ActionDataType.ProductCode)?.Id);

            // Sets CanContinue for the preselected code before any user input.
            Validate();

            await InitializeVoiceEntryAsync(Adapter);
        }

        private void ItemSelected(SearchItem item)
        {
            // A null item becomes (null, empty string). This skips the lot number and stores a
            // null product code, which disables Continue.
            var (productCode, lotNumber) = item?.RawObjectAsProduct ?? (null, string.Empty);

            if (lotNumber.HasValue())
            {
                // A lot number that arrives with the product is stored as a scanned tag,
                // separately from the product code.
                Action.SetActionData(ActionDataType.LotNumber, new ScannedItem { Tag = new Tag { EntryMethod = EntryMethod.Scanned, Value= lotNumber } });
            }

            Action.SetActionData(ActionDataType.ProductCode, productCode?.ProductCode);
            // The new choice is saved for crash recovery before being validated.
            SaveCrashRecovery();
            Validate();
        }

        private void Validate()
        {
            var productCode = Action.GetActionData<ProductCode>(ActionDataType.ProductCode);
            // The range check runs only after a valid code is found, and it can show a toast every
            // time Validate is called.
            Adapter.CanContinue = productCode != null
                && productCode.IsValid
                && ValidateTrackNumRange();
        }

        protected override async Task<bool> ValidateNextAsync()
        {
            // Only action 13 with existing assets and a stored original code takes this path. For
            // example, if the original Id is 5 and the current Id is 8, confirmation is needed.
            if (Action.ActionId == 13
                && Action.Assets.Any()
                && originalProductCode != null
                && originalProductCode.Id != Action.GetActionData<ProductCode>(ActionDataType.ProductCode).Id)
            {
                var confirmMessage = LocalizableStrings.ProductCodeChangedDuringReclassifyMessage
                                            .FormatUsing(originalProductCode.Name);
                var confirm = await Adapter.ConfirmAsync(
                    LocalizableStrings.ProductCodeChangedTitle,
                    confirmMessage,
                    LocalizableStrings.Yes,
                    LocalizableStrings.No);

                // Confirming clears the assets and lets the user proceed. Declining keeps them
                // here. In either case the volume check below is skipped.
                if (confirm)
                {
                    Action.ClearAssets();
                }

                return confirm;
            }

            return await ValidateVolume();
        }

        private bool ValidateTrackNumRange()
        {
            var currentTag = Action.GetActionData<ScannedItem>(ActionDataType.CurrentTag);
            var validateTrackNumRange = Action.GetOption<bool>("ValidateTrackNumRange");
            // The check applies only when the ValidateTrackNumRange option is set and the current
            // tag has a value. Otherwise the range counts as passed.
            if (validateTrackNumRange && currentTag.TagValueOrDefault().HasValue())
            {
                // A throwaway AssetEntry carries the tag value and temporary tag type, because
                // that is the input the specification checks.
                var assetEntry = new AssetEntry
                {
                    Tag = new Tag
                    {
                        Value = currentTag.TagValueOrDefault()
                    },
                    TemporaryTagType = Action.TemporaryTypeTagScanned
                };

                var result = rangedTrackNumRuleSpecification.IsSatisfiedBy(assetEntry);
                if (!result)
                {
                    Adapter.ShowToast(rangedTrackNumRuleSpecification.ErrorMessage);
                }

                return result;
            }

            return true;
        }

        private async Task<bool> ValidateVolume()
        {
            // With the ValidateProductCodeVolume option unset, volumes are not checked at all.
            if (!Action.GetOption<bool>("ValidateProductCodeVolume"))
            {
                return true;
            }

            // hasVolume is true when some asset has a null Volume, and hasNoVolume is true when
            // some asset has a Volume set. Both are false when Assets is null.
            var hasVolume = Action.Assets != null && Action.Assets.Any(a => a.Volume == null);
            var hasNoVolume = Action.Assets != null && Action.Assets.Any(a => a.Volume != null);
            var volumeRequired = IsVolumeRequired();

            // When volume is required and some asset lacks one, confirming clears every asset.
            if (volumeRequired && hasVolume)
            {
                var result = await Adapter.ConfirmAsync(
                    LocalizableStrings.VolumeRequiredTitle,
                    LocalizableStrings.VolumeRequiredMessage,
                    LocalizableStrings.Yes,
                    LocalizableStrings.No);

                if (result)
                {
                    Action.ClearAssets();
                }

                return result;
            }
            else if (!volumeRequired && hasNoVolume)
            {
                // When volume is not required and some asset has one, confirming sets every
                // asset's Volume to null rather than removing the assets.
                var result = await Adapter.ConfirmAsync(
                    LocalizableStrings.VolumeNotRequiredTitle,
                    LocalizableStrings.VolumeNotRequiredMessage,
                    LocalizableStrings.Yes,
                    LocalizableStrings.No);

                if (result)
                {
                    Action.Assets.Each(a => a.Volume = null);
                }

                return result;
            }

            return true;
        }

        private bool IsVolumeRequired()
        {
            var productCode = Action.GetActionData<ProductCode>(ActionDataType.ProductCode);

            // Volume is required only when both the device setting and the selected product code
            // ask for it.
            return deviceConfig.ReceiveFromVendorCollectVolume && productCode.IsVolumeRequiredDuringDelivery;
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            // Hardware scans go to the search list, which handles them as search input.
            await searchableListComponent.HardwareScanReceived(value, tagType);
        }
    }
}
