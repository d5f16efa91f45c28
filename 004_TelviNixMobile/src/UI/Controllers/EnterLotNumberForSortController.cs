using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// The sorts' first step when the lot is collected during sort (SortAssetsAction and
    /// SortContainerForFillingAction): the next lot number, and the next product code when the device
    /// has a lot number with product code format for sort, typed or scanned as one barcode. Both are
    /// kept on the action, which sends them with its record.
    /// </summary>
    public class EnterLotNumberForSortController : BaseActionController<IEnterLotNumberForSortAdapter, IAction, EnterLotNumberForSortController>
    {
        private readonly INavigationProvider navigationProvider;
        private readonly DeviceConfig deviceConfig;
        private Input<string> lotNumberInput;
        private Input<string> productCodeInput;

        public EnterLotNumberForSortController(IEnterLotNumberForSortAdapter adapter) : base(adapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        private bool CollectsProductCode => deviceConfig.LotNumberWithProductCodeFormatForSort.HasValue();

        private ScanItemType ScanType => CollectsProductCode ? ScanItemType.LotNumberNextProductCodeForSort : ScanItemType.LotNumber;

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();

            if (deviceConfig.LotNumberGeneratedDuringSort && Get().lotNumber.DoesNotHaveValue())
            {
                Set(IoC.Resolve<DefaultValueFactory>().Generate(deviceConfig.DefaultLotFormat_v2), null, EntryMethod.Manual);
            }

            Adapter.Scan = Scan;
            Adapter.ShowProductCode = CollectsProductCode;
            var (lotNumber, productCode) = Get();
            lotNumberInput = new Input<string>(lotNumber, value => Set(value, productCodeInput.Value, EntryMethod.Manual));
            productCodeInput = new Input<string>(productCode, value => Set(lotNumberInput.Value, value, EntryMethod.Manual));
            Adapter.LotNumber = lotNumberInput;
            Adapter.ProductCode = productCodeInput;
            Validate();
        }

        private (string lotNumber, string productCode) Get() => Action switch
        {
            SortAssetsAction sort => (sort.NextLotNumber, sort.NextProductCodeNumber),
            SortContainerForFillingAction sort => (sort.NextLotNumber, sort.NextProductCodeNumber),
            _ => (null, null)
        };

        private void Set(string lotNumber, string productCode, EntryMethod entryMethod)
        {
            switch (Action)
            {
                case SortAssetsAction sort:
                    (sort.NextLotNumber, sort.NextProductCodeNumber, sort.EntryMethod) = (lotNumber, productCode, entryMethod);
                    break;
                case SortContainerForFillingAction sort:
                    (sort.NextLotNumber, sort.NextProductCodeNumber, sort.EntryMethod) = (lotNumber, productCode, entryMethod);
                    break;
            }

            Adapter.WarningMessage = null;
            Validate();
        }

        private void Validate()
        {
            var (lotNumber, productCode) = Get();
            Adapter.CanContinue = lotNumber.HasValue() && (!CollectsProductCode || productCode.HasValue());
        }

        private async Task Scan()
        {
            var options = new ScanItemsOptions { Title = LocalizableStrings.ViewTitleScanLotNumber, ItemTypes = new[] { ScanType } };
            var result = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, options);
            if (result.HasItems())
            {
                SetScanned(result[0]);
            }
        }

        protected override Task HardwareScanReceived(string value, TagType tagType)
        {
            var specification = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(ScanType);
            var scanned = ScannedItem.FromHardwareScan(value);
            if (specification.IsSatisfiedBy(scanned))
            {
                SetScanned(scanned);
                NotifyUser(true);
            }
            else
            {
                Adapter.ShowToast(specification.LocalizedErrorMessageFor(scanned) ?? LocalizableStrings.InvalidLotNumberErrorMessage);
                NotifyUser(false);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// A lot number with product code barcode gives both parts; a plain lot number keeps the
        /// product code already entered.
        /// </summary>
        private void SetScanned(ScannedItem scanned)
        {
            var parts = scanned.CompoundResult;
            var lotNumber = parts?.FirstOrDefault(p => p.Type == ScanItemType.LotNumber)?.Value ?? scanned.TagValueOrDefault();
            var productCode = parts?.FirstOrDefault(p => p.Type == ScanItemType.ProductCode)?.Value ?? Get().productCode;
            lotNumberInput.Value = lotNumber;
            productCodeInput.Value = productCode;
            Set(lotNumber, productCode, EntryMethod.Scanned);
        }

        /// <summary>
        /// Typed values are checked as a scan would be: the lot number against the lot number
        /// patterns, the product code against the product codes.
        /// </summary>
        protected override bool ValidateNext()
        {
            var (lotNumber, productCode) = Get();
            var factory = IoC.Resolve<ScannedItemSpecificationFactory>();
            var lotSpecification = factory.SpecificationFor(ScanItemType.LotNumber);
            var productCodeSpecification = factory.SpecificationFor(ScanItemType.ProductCode);
            var lot = ScannedItem.WithTag(lotNumber, EntryMethod.Manual);
            var product = ScannedItem.WithTag(productCode, EntryMethod.Manual);

            var warning = !lotSpecification.IsSatisfiedBy(lot) ? lotSpecification.LocalizedErrorMessageFor(lot)
                : CollectsProductCode && !productCodeSpecification.IsSatisfiedBy(product) ? productCodeSpecification.LocalizedErrorMessageFor(product)
                : null;
            Adapter.WarningMessage = warning;
            return warning == null;
        }
    }
}
