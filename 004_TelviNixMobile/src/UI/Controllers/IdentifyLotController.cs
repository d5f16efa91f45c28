/*
 * Identifies the lot whose labels are to be printed by looking up an asset tag, taken from the
 * action's initial tag, a modal scan screen or a hardware/RFID scan. Every path ends in
 * SetLotInformationForTag, which asks LotsService for lot label details behind a progress
 * indicator and, when a lot number and a positive asset quantity come back, stores the lot, its
 * printable label quantities and the selection method on the shared PrintLotLabelsAction.
 * RefreshAdapter then mirrors that action state into the adapter and decides whether the user may
 * continue. The two scan paths refuse to start while offline and show a toast instead.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class IdentifyLotController : BaseActionController<IIdentifyLotAdapter, PrintLotLabelsAction, IdentifyLotController>
    {
        private readonly INavigationProvider navigationProvider;
        private readonly LotsService lotsService;

        public IdentifyLotController(IIdentifyLotAdapter adapter)
            : base(adapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            lotsService = IoC.Resolve<LotsService>();
        }
        
        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;
            
            await base.InitializeAsync();

            Adapter.Scan = Scan;
            Adapter.Instructions = Action.ClientFillsNotScannedAssets
                ? LocalizableStrings.IdentifyOrSelectLotInstructions
                : LocalizableStrings.IdentifyLotInstructions;

            // The initial tag is looked up once and then cleared, so running initialization again
            // on the same action does not repeat the lookup.
            if (Action.InitialTag.HasValue())
            {
                await SetLotInformationForTag(Action.InitialTag);
                Action.InitialTag = null;
            }
        }

        private async Task Scan()
        {
            if (IsOffline())
            {
                Adapter.ShowToast(LocalizableStrings.NetworkOffline);
                return;
            }

            // Only one tag can be entered, and FirstOrDefault takes it; when the modal returns an
            // empty list the result is null and nothing is looked up.
            var scanItemsOptions = new ScanItemsOptions
            {
                ItemType = ScanItemType.Tag,
                Title = LocalizableStrings.ViewTitleScanTag,
                MaxEntryQuantity = 1
            };

            var result = (await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter,
                                                                                     MobileViews.ScanItems,
                                                                                     scanItemsOptions))
                .FirstOrDefault();
            
            if (result != null)
            {
                await SetLotInformationForTag(result.Tag.Value);
            }
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            if (IsOffline())
            {
                Adapter.ShowToast(LocalizableStrings.NetworkOffline);
                return;
            }

            // The raw hardware value is checked against the tag specification first. A scan that
            // passes but yields no tag value is ignored without feedback, while one that fails
            // shows the specification's own message, or the generic invalid tag message when that
            // is null.
            var specification = IoC.Resolve<ScannedItemSpecificationFactory>()
                .SpecificationFor(ScanItemType.Tag);

            var scannedTag = ScannedItem.FromHardwareScan(value);
            
            if (specification.IsSatisfiedBy(scannedTag))
            {
                if (scannedTag.TagValueOrDefault().HasValue())
                {
                    await SetLotInformationForTag(scannedTag.TagValueOrDefault()!);
                }
            }
            else
            {
                Adapter.ShowToast(specification.LocalizedErrorMessageFor(scannedTag)
                                  ?? LocalizableStrings.InvalidAssetTagErrorMessage);
                
                NotifyUser(false);
            }
        }

        private async Task SetLotInformationForTag(string tagValue)
        {
            // RefreshAdapter runs whatever the lookup's outcome, so after a failed lookup the
            // adapter still shows any lot chosen earlier.
            await Adapter.ShowProgressIndicatorFor
            (
                () => SetLotInformationForTagCore(tagValue),
                message: LocalizableStrings.RetrievingLotLabelData
            );

            RefreshAdapter();
        }
        
        private async Task SetLotInformationForTagCore(string tagValue)
        {
            ApiResponse<LotLabelDetails> response = await lotsService.GetLotInformationFor(tagValue);

            // An invalid response plays the failure sound and shows the server's error, or a
            // generic server message when there is none, leaving the current selection untouched.
            if (response.IsInvalid)
            {
                Adapter.PlaySound(Sound.ScanFailed);
                await Adapter.ShowErrorMessageAsync(response.ServerErrorOr(LocalizableStrings.ServerErrorMessage),
                                                    LocalizableStrings.LotLabelDataRetrievalTitle);
                return;
            }

            LotLabelDetails labelInformation = response.Data!;
            
            // A lot with fewer than one asset cannot be printed. For example, a quantity of 0 with
            // a lot number reports that there are no labels to print, while 0 with no lot number
            // reports that no lot is tied to the asset.
            if (labelInformation.AssetQuantity < 1)
            {
                Adapter.PlaySound(Sound.ScanFailed);
                string errorMessage = labelInformation.LotNumber.HasValue()
                    ? LocalizableStrings.ScannedAssetHasNoLabelsToPrintMessage
                    : LocalizableStrings.NoLotAssociatedWithScannedAssetMessage;
                
                await Adapter.ShowErrorMessageAsync(errorMessage,
                                                    LocalizableStrings.LotLabelDataRetrievalTitle);
                return;
            }

            // Only here does the selection change; the details are copied into a new PrintableLot
            // and the selection is marked as coming from an asset scan. Without a lot number the
            // previous selection is kept and a toast names the scanned tag.
            if (labelInformation.LotNumber.HasValue())
            {
                Action.SelectedLot = new PrintableLot
                {
                    AssetFamily = labelInformation.AssetFamily,
                    AssetQuantity = labelInformation.AssetQuantity,
                    CreatedDate = labelInformation.CreatedDate,
                    IsRampLot = labelInformation.IsRampLot,
                    LotNumber = labelInformation.LotNumber,
                    PrintedLabelQuantity = labelInformation.PrintedLabelQuantity,
                    Rack = labelInformation.Rack,
                };

                Action.PrintableLabelQuantities = labelInformation.PrintableLabelQuantities;
                Action.LotSelectionMethod = LotSelectionMethods.FromAssetScan;
                Adapter.PlaySound(Sound.ScanSuccess);
            }
            else
            {
                Adapter.PlaySound(Sound.ScanFailed);
                Adapter.ShowToast(LocalizableStrings.NoLotNumberFoundForAsset.FormatUsing(tagValue));
            }
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            RefreshAdapter();
        }

        private void RefreshAdapter()
        {
            Adapter.LotNumber = Action.SelectedLot?.LotNumber;
            Adapter.IsRampLot = Action.SelectedLot?.IsRampLot ?? false;
            // When the client fills in assets that were not scanned, continuing is allowed even
            // with no lot selected.
            Adapter.CanContinue = Action.ClientFillsNotScannedAssets || Action.SelectedLot != null;
        }
    }
}
