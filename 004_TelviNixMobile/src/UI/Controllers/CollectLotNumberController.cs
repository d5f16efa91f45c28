using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// Asks for one asset's lot number (SetLotNumberAssetEntryProcessor), typed or scanned: Done
    /// returns it once it is a valid lot number, Cancel returns nothing.
    /// </summary>
    public class CollectLotNumberController : BaseModalController<ICollectLotNumberAdapter, CollectLotNumberController>
    {
        private readonly INavigationProvider navigationProvider;
        private Input<ScannedItem> lotNumberInput;

        public CollectLotNumberController(ICollectLotNumberAdapter adapter) : base(adapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
        }

        protected override Task InitializeAsync()
        {
            Adapter.ViewTitle = LocalizableStrings.LabelLotNumber;
            lotNumberInput = new Input<ScannedItem>(null, lotNumber => Adapter.EnableDone = lotNumber.TagValueOrDefault().HasValue());
            Adapter.LotNumber = lotNumberInput;
            Adapter.ScanLotNumber = ScanLotNumber;
            Adapter.Done = Done;
            Adapter.Cancel = () => Adapter.CancelAndDismiss();
            Adapter.EnableDone = false;
            return Task.CompletedTask;
        }

        private async Task ScanLotNumber()
        {
            var options = new ScanItemsOptions { Title = LocalizableStrings.ViewTitleScanLotNumber, ItemTypes = new[] { ScanItemType.LotNumber } };
            var result = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, options);
            if (result.HasItems() && result[0].TagValueOrDefault().HasValue())
            {
                lotNumberInput.Value = result[0];
            }
        }

        private void Done()
        {
            var specification = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(ScanItemType.LotNumber);
            var lotNumber = lotNumberInput.Value;
            if (lotNumber == null || !specification.IsSatisfiedBy(lotNumber))
            {
                Adapter.WarningMessage = specification.LocalizedErrorMessageFor(lotNumber) ?? LocalizableStrings.InvalidLotNumberErrorMessage;
                return;
            }

            Adapter.SuccessAndDismiss(lotNumber.TagValueOrDefault());
        }
    }
}
