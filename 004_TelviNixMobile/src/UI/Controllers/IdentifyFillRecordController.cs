/*
 * Lets the user pick a fill record by scanning an asset tag, either through the scan-items modal,
 * a hardware scan or a tag already set on the action. The scan and hardware paths require a
 * network connection and show a toast when offline. Every path goes through
 * SetFillInformationForTag, which fetches the record under a progress indicator and stores it on
 * the action only when it has assets. RefreshAdapter then mirrors the selection to the adapter and
 * allows continuing only when a record is selected.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Core.Services;
using System.Linq;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class IdentifyFillRecordController : BaseActionController<IIdentifyFillRecordAdapter, PrintAllLotLabelsAction, IdentifyFillRecordController>
    {
        private readonly INavigationProvider navigationProvider;
        private readonly LotsService lotsService;

        public IdentifyFillRecordController(IIdentifyFillRecordAdapter adapter) : base(adapter)
        {
            this.navigationProvider = IoC.Resolve<INavigationProvider>();
            this.lotsService = IoC.Resolve<LotsService>();
        }

        protected override async Task InitializeAsync()
        {
            // These scan settings are assigned before base initialization, so they are already in
            // place when it runs.
            this.Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            this.Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;

            await base.InitializeAsync();

            this.Adapter.Scan = this.Scan;
            this.Adapter.Instructions = LocalizableStrings.IdentifyFillRecordInstructions;

            // The initial tag is processed once and then cleared on the action so it is not
            // fetched again.
            if (Action.InitialTag.HasValue())
            {
                await this.SetFillInformationForTag(Action.InitialTag);

                Action.InitialTag = null;
            }
        }

        private async Task Scan()
        {
            if (this.IsOffline())
            {
                this.Adapter.ShowToast(LocalizableStrings.NetworkOffline);

                return;
            }

            // The modal is limited to one entry and only the first item is used. An empty list
            // gives a null tag and leaves the current selection unchanged.
            var startingPoints = await this.navigationProvider.ShowModalAsync<System.Collections.Generic.List<ScannedItem>>(this.Adapter,
                MobileViews.ScanItems,
                new ScanItemsOptions
                {
                    ItemType = ScanItemType.Tag,
                    Title = LocalizableStrings.ViewTitleScanTag,
                    MaxEntryQuantity = 1
                });

            var tag = startingPoints.FirstOrDefault();

            if (tag != null)
            {
                await this.SetFillInformationForTag(tag.Tag.Value);
            }
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            if (this.IsOffline())
            {
                this.Adapter.ShowToast(LocalizableStrings.NetworkOffline);
                return;
            }

            // The hardware value is checked against the tag specification. A value that passes but
            // yields no tag is ignored silently. A value that fails shows the specification's
            // message, or the generic invalid-tag message when that is null, and notifies the user
            // of failure.
            var specification = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(ScanItemType.Tag);
            var item = TelviNix.Mobile.Models.ScannedItem.FromHardwareScan(value);

            if (specification.IsSatisfiedBy(item))
            {
                if (item.TagValueOrDefault().HasValue())
                {
                    await this.SetFillInformationForTag(value);
                }
            }
            else
            {
                this.Adapter.ShowToast(specification.LocalizedErrorMessageFor(item) ??
                    LocalizableStrings.InvalidAssetTagErrorMessage);

                this.NotifyUser(false);
            }
        }

        private async Task SetFillInformationForTag(string tagValue)
        {
            await this.Adapter.ShowProgressIndicatorFor(() => this.SetFillInformationForTagCore(tagValue),
                null, null, null, LocalizableStrings.RetrievingLotLabelData);

            // Runs after the indicator finishes, whatever the fetch outcome, so the adapter always
            // reflects the action's current selection.
            this.RefreshAdapter();
        }

        private async Task SetFillInformationForTagCore(string tagValue)
        {
            var fillRecord = await this.lotsService.GetFillRecordFor(tagValue);

            // An invalid result plays the failure sound and shows the server's error, or the
            // generic server message when there is none.
            if (fillRecord.IsInvalid)
            {
                this.Adapter.PlaySound(Sound.ScanFailed);

                await this.Adapter.ShowErrorMessageAsync(fillRecord.ServerErrorOr(LocalizableStrings.ServerErrorMessage),
                    LocalizableStrings.LotLabelDataRetrievalTitle);
            }
            else
            {
                // Only a record with at least one asset becomes the selection. With zero assets,
                // the toast names the scanned tag and any earlier selection stays in place.
                if (fillRecord.Data.AssetCount > 0)
                {
                    this.Adapter.PlaySound(Sound.ScanSuccess);
                    Action.SelectedFillRecord = fillRecord.Data;
                }
                else
                {
                    this.Adapter.PlaySound(Sound.ScanFailed);
                    this.Adapter.ShowToast(LocalizableStrings.NoLotInformationFoundForAsset.FormatUsing(tagValue));
                }


            }
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();

            this.RefreshAdapter();
        }

        private void RefreshAdapter()
        {
            this.Adapter.FillRecord = Action.SelectedFillRecord;
            this.Adapter.CanContinue = Action.SelectedFillRecord != null;
        }
    }
}
