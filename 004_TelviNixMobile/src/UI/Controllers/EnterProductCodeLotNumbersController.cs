using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// The lot numbers of a product's quantity, typed or scanned one by one, in the secondary
    /// workflows that then spread the quantity over them (EnterLotQuantity reads them as the
    /// workflow's lot number list). A lot number is added once; Next needs one at least.
    /// </summary>
    public class EnterProductCodeLotNumbersController : BaseSecondaryWorkflowController<IEnterProductCodeLotNumberAdapter, EnterProductCodeLotNumbersController>
    {
        private readonly INavigationProvider navigationProvider;
        private readonly IScannedItemSpecification lotNumberSpecification;
        private Input<ScannedItem> currentLotNumber;

        public EnterProductCodeLotNumbersController(IEnterProductCodeLotNumberAdapter adapter) : base(adapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            lotNumberSpecification = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(ScanItemType.LotNumber);
        }

        private List<string> LotNumbers => Workflow.GetData<List<string>>(SecondaryWorkflowDataKeys.LotNumberList) ?? new List<string>();

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();

            currentLotNumber = new Input<ScannedItem>(null, _ => Adapter.WarningMessage = null);
            Adapter.CurrentLotNumber = currentLotNumber;
            Adapter.AddLotNumber = () => Add(currentLotNumber.Value);
            Adapter.AddLotNumberClicked = () => Add(currentLotNumber.Value);
            Adapter.ScanLotNumber = ScanLotNumber;
            ShowLotNumbers(LotNumbers);
        }

        private void ShowLotNumbers(List<string> lotNumbers)
        {
            Adapter.CollectedLotNumbers = lotNumbers;
            Adapter.CanContinue = lotNumbers.Any();
        }

        private bool Add(ScannedItem lotNumber)
        {
            if (lotNumber == null || !lotNumberSpecification.IsSatisfiedBy(lotNumber))
            {
                Adapter.WarningMessage = lotNumberSpecification.LocalizedErrorMessageFor(lotNumber) ?? LocalizableStrings.InvalidLotNumberErrorMessage;
                return false;
            }

            var lotNumbers = LotNumbers;
            if (!lotNumbers.Contains(lotNumber.TagValueOrDefault()))
            {
                lotNumbers.Add(lotNumber.TagValueOrDefault());
                Workflow.SetData(SecondaryWorkflowDataKeys.LotNumberList, lotNumbers);
            }

            currentLotNumber.Value = null;
            ShowLotNumbers(lotNumbers);
            return true;
        }

        private async Task ScanLotNumber()
        {
            var options = new ScanItemsOptions { Title = LocalizableStrings.ViewTitleScanLotNumber, ItemTypes = new[] { ScanItemType.LotNumber } };
            var result = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, options);
            if (result.HasItems())
            {
                Add(result[0]);
            }
        }

        protected override Task HardwareScanReceived(string value, TagType tagType)
        {
            var added = Add(ScannedItem.FromHardwareScan(value));
            NotifyUser(added);
            return Task.CompletedTask;
        }
    }
}
