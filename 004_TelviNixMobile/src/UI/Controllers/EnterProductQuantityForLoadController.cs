using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// The quantity of the product chosen for a load, or of the load's line being changed, from the workflow's
    /// options: shipped (at least the line's scanned assets), and returned where the entry takes returns. It keeps
    /// the product and quantities in the workflow, so the lot number steps after it follow where the workflow
    /// takes them, and hands back the not scanned entries (the part above the scanned assets) or the hard good.
    /// </summary>
    public class EnterProductQuantityForLoadController : BaseSecondaryWorkflowController<IEnterProductQuantityForLoadAdapter, EnterProductQuantityForLoadController>
    {
        private readonly SelectProductForLoadOptions options;
        private readonly LoadLineItem line;
        private readonly DeviceConfig deviceConfig;
        private readonly int maxPrecision;
        private Input<string> shipQuantityInput;
        private Input<string> returnQuantityInput;

        public EnterProductQuantityForLoadController(IEnterProductQuantityForLoadAdapter adapter) : base(adapter)
        {
            options = Workflow.GetData<SelectProductForLoadOptions>(Workflow.WorkflowOptionsKey) ?? new SelectProductForLoadOptions();
            line = options.SelectedLineItems.First();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            // Asset quantities are whole numbers; hard goods take the device's decimal places.
            maxPrecision = line.IsHardGoodsLineItem ? deviceConfig.MaxHardGoodQuantityPrecision : 0;
        }

        /// <summary>
        /// Returns apply only to asset products, where the entry takes both directions.
        /// </summary>
        private bool CanReturn => options.EntryMode.CanShipAndReturn() && line.IsAssetLineItem;

        private int MinShipQuantity => options.ScannedQuantity;

        /// <summary>
        /// The not scanned part is capped by the options; hard goods get the fixed ceiling of 999999, as on the
        /// delivery's quantity step.
        /// </summary>
        private int MaxNotScannedQuantity => line.IsAssetLineItem ? options.MaxNotScannedQuantity : 999999;

        private decimal MaxShipQuantity => MinShipQuantity + MaxNotScannedQuantity;

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            Workflow.SetData(SecondaryWorkflowDataKeys.NsProductCode, line.ProductCode);
            Workflow.SetData(SecondaryWorkflowDataKeys.HardGoodProductCode, line.HardGoodProductCode);
            Workflow.SetData(SecondaryWorkflowDataKeys.LotNumberCaptureEnabled, deviceConfig.LotNumberCaptureEnabled);
            Adapter.ViewTitle = LocalizableStrings.LabelQuantity;
            Adapter.ItemName = line.DisplayName;
            Adapter.ItemDescription = line.Description;
            if (options.HideOrderInfo)
            {
                Adapter.HideOrderInfo();
            }
            else
            {
                Adapter.OrderedLabel = options.OrderedLabel.ValueOr(LocalizableStrings.LabelOrdered);
                Adapter.OrderedShipQuantity = options.SelectedLineItems.Sum(li => li.OrderedQuantity).Normalize();
            }

            if (!CanReturn)
            {
                Adapter.HideReturnInfo();
            }

            // As on a branch transfer's delivery: not scanned units only ship, above those scanned.
            Adapter.Instruction = CanReturn || line.IsHardGoodsLineItem ? null
                : MinShipQuantity > 0 ? LocalizableStrings.NotScannedOnlyShipAllowedInstructionsX0.FormatUsing(MinShipQuantity)
                : LocalizableStrings.NotScannedOnlyShipAllowedInstructions;
            Adapter.MaxLength = MaxShipQuantity.ToString().Length;

            // Without returns every not scanned unit of the lines is shipped, whatever direction they were entered in.
            var shipped = CanReturn ? options.NonScannedShipQuantity : options.NonScannedQuantity;
            var precision = line.IsHardGoodsLineItem ? new DecimalPrecision(12, deviceConfig.MaxHardGoodQuantityPrecision) : null;
            shipQuantityInput = new Input<string>((MinShipQuantity + shipped).Normalize(), _ => QuantityChanged(), precision);
            returnQuantityInput = new Input<string>(options.NonScannedReturnQuantity.Normalize());
            Adapter.ActualShipQuantity = shipQuantityInput;
            Adapter.ActualReturnQuantity = returnQuantityInput;
            Adapter.IncrementShip = () => shipQuantityInput.Value = Counter.IncrementQuantity(ShipQuantity, MaxShipQuantity).Normalize();
            Adapter.DecrementShip = () => shipQuantityInput.Value = Counter.DecrementQuantity(ShipQuantity, MinShipQuantity, MaxShipQuantity).Normalize();
            Adapter.IncrementReturn = () => returnQuantityInput.Value = Counter.IncrementQuantity(ReturnQuantity, MaxNotScannedQuantity).ToString();
            Adapter.DecrementReturn = () => returnQuantityInput.Value = Counter.DecrementQuantity(ReturnQuantity, 0, MaxNotScannedQuantity).ToString();
            QuantityChanged();
        }

        /// <summary>
        /// Text that is not a number reads as one below the minimum, so validation refuses it.
        /// </summary>
        private decimal ShipQuantity => decimal.TryParse(shipQuantityInput.Value, out var quantity) ? quantity : MinShipQuantity - 1;

        private int ReturnQuantity => int.TryParse(returnQuantityInput.Value, out var quantity) ? quantity : -1;

        private decimal NotScannedQuantity => ShipQuantity - MinShipQuantity;

        /// <summary>
        /// The lot steps that follow read the quantities, so they and the button's label follow each change.
        /// </summary>
        private void QuantityChanged()
        {
            Workflow.SetData(SecondaryWorkflowDataKeys.ShipQuantity, ShipQuantity);
            Workflow.SetData(SecondaryWorkflowDataKeys.NotScannedQuantity, NotScannedQuantity);
            Adapter.UpdateRightNavigationBarButton(GetNextLabel(), Workflow.IsLastView(Workflow.CurrentView));
        }

        protected override bool ValidateNext()
        {
            var warning =
                ShipQuantity < MinShipQuantity ? LocalizableStrings.ShipQuantityBelowMinimumMessage.FormatUsing(MinShipQuantity)
                : ShipQuantity > MaxShipQuantity ? LocalizableStrings.ShipQuantityExceedsMaximumMessageX0.FormatUsing(MaxShipQuantity)
                : !ShipQuantity.IsWithinPrecision(maxPrecision) ? LocalizableStrings.QuantityMaxDecimalPlacesAllowedMessage.FormatUsing(maxPrecision)
                : CanReturn && ReturnQuantity < 0 ? LocalizableStrings.ReturnQuantityBelowMinimumMessage.FormatUsing(0)
                : CanReturn && ReturnQuantity > MaxNotScannedQuantity ? LocalizableStrings.ReturnQuantityExceedsMaximumMessageX0.FormatUsing(MaxNotScannedQuantity)
                : null;
            Adapter.WarningMessage = warning;
            return warning is null;
        }

        protected override Task BeforeNextAsync()
        {
            Workflow.SetData(SecondaryWorkflowDataKeys.ProductEntryResult, GetResult());
            return Task.CompletedTask;
        }

        protected override object GetResult()
        {
            Adapter.DismissKeyboard();
            if (line.IsHardGoodsLineItem)
            {
                return new ProductEntryResult { HardGoodEntry = new HardGoodEntry { HardGoodProductCode = line.HardGoodProductCode, Quantity = ShipQuantity } };
            }

            var enteredAt = DateTime.UtcNow;
            var entries = new List<NotScannedAssetEntry>
            {
                new() { ProductCode = line.ProductCode, Quantity = (int)NotScannedQuantity, EnteredAt = enteredAt, IsShip = options.EntryMode.CanShip() }
            };
            if (CanReturn)
            {
                // Returned units take no lot numbers.
                entries.Add(new NotScannedAssetEntry { ProductCode = line.ProductCode, Quantity = ReturnQuantity, EnteredAt = enteredAt, IsShip = false, IsIneligibleForLotNumbers = true });
            }

            return new ProductEntryResult { NotScannedEntryResult = new NotScannedEntryResult { Assets = entries } };
        }
    }
}
