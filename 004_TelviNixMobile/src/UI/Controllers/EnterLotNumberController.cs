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
    /// A generic action's lot number screen (its LotNumber additional screen): the lot number,
    /// typed or scanned, and the expiration date where the action's config collects it, both kept in the
    /// action data that its record reads. The action's lot number config says whether the lot is
    /// required, its default format and the formats it must match.
    /// </summary>
    public class EnterLotNumberController : BaseActionController<IEnterLotNumberAdapter, GenericAction, EnterLotNumberController>
    {
        private readonly INavigationProvider navigationProvider;
        private LotNumberConfig lotNumberConfig;
        private Input<ScannedItem> lotNumberInput;

        public EnterLotNumberController(IEnterLotNumberAdapter adapter) : base(adapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();

            lotNumberConfig = LotNumberConfig.CreateFromAction(Action);
            if (lotNumberConfig.DefaultLotNumberFormat.HasValue() && Action.GetActionData<ScannedItem>(ActionDataType.LotNumber) == null)
            {
                Action.SetActionData(ActionDataType.LotNumber, ScannedItem.WithTag(IoC.Resolve<DefaultValueFactory>().Generate(lotNumberConfig.DefaultLotNumberFormat), EntryMethod.Manual));
            }

            Adapter.ScanLotNumber = ScanLotNumber;
            Adapter.ValidateLotNumber = (value, showWarning) => Adapter.WarningMessage = showWarning ? WarningFor(value) : null;
            Adapter.ShowLotRequiredIndicator = lotNumberConfig.IsRequired;
            Adapter.ShowExpirationDate = Action.GenericConfig?.CollectExpirationDate ?? false;
            Adapter.ExpirationDate = new Input<DateTime?>(Action.GetActionData<DateTime?>(ActionDataType.ExpirationDate),
                date => Action.SetActionData(ActionDataType.ExpirationDate, date));
            lotNumberInput = new Input<ScannedItem>(Action.GetActionData<ScannedItem>(ActionDataType.LotNumber), lotNumber =>
            {
                Action.SetActionData(ActionDataType.LotNumber, lotNumber);
                Validate();
            });
            Adapter.LotNumber = lotNumberInput;
            Validate();
        }

        private string LotNumber => Action.GetActionData<ScannedItem>(ActionDataType.LotNumber).TagValueOrDefault();

        private void Validate()
        {
            Adapter.CanContinue = !lotNumberConfig.IsRequired || LotNumber.HasValue();
        }

        /// <summary>
        /// An empty lot number is only wrong when one is required; any other must match one of the
        /// action's lot number formats.
        /// </summary>
        private string WarningFor(string lotNumber)
        {
            if (lotNumber.DoesNotHaveValue())
            {
                return lotNumberConfig.IsRequired ? LocalizableStrings.LotNumberRequired : null;
            }

            return PatternMatching.MatchesAnyPattern(lotNumberConfig.LotNumberFormats, lotNumber)
                ? null
                : lotNumberConfig.InvalidLotNumberMessage.ValueOr(LocalizableStrings.InvalidLotNumberErrorMessage);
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

        protected override Task HardwareScanReceived(string value, TagType tagType)
        {
            var scanned = ScannedItem.FromHardwareScan(value);
            var warning = WarningFor(scanned.TagValueOrDefault());
            if (warning == null)
            {
                lotNumberInput.Value = scanned;
            }
            else
            {
                Adapter.ShowToast(warning);
            }

            NotifyUser(warning == null);
            return Task.CompletedTask;
        }

        protected override bool ValidateNext()
        {
            var warning = WarningFor(LotNumber);
            Adapter.WarningMessage = warning;
            return warning == null;
        }
    }
}
