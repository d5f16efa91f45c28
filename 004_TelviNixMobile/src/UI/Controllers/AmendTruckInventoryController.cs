/*
 * Edits the quantity of a single truck-load amend line item in a modal. InitializeAsync reads the
 * device config, records the starting quantity and wires a free-text reason input. Load then
 * connects the increment and set-quantity callbacks, both of which write into amendItem through
 * SetQuantityOnTruck. Done checks the precision and the reason rule. On success it dismisses with
 * the item, the reason and a flag that tells whether the quantity changed.
 */
namespace TelviNix.Mobile.UI.Controllers
{
    using System.Threading.Tasks;
    using TelviNix.Mobile.Extensions;
    using TelviNix.Mobile.Infrastructure;
    using TelviNix.Mobile.Localization;
    using TelviNix.Mobile.Models;
    using TelviNix.Mobile.UI.Adapters;

    public class AmendTruckInventoryController : BaseModalController<IAmendTruckInventoryAdapter, AmendTruckInventoryController>
    {
        /// <summary>
        /// These fields are set in InitializeAsync rather than in the constructor, so they are
        /// empty until initialization runs.
        /// </summary>
        private DeviceConfig deviceConfig;
        private decimal originalQuantityOnTruck;
        private int maximumPrecisionAllowed;
        private readonly TruckLoadAmendLineItem amendItem;
        private string amendReason;

        public AmendTruckInventoryController(IAmendTruckInventoryAdapter adapter, TruckLoadAmendLineItem amendItem) : base(adapter)
        {
            this.amendItem = amendItem;
        }

        public static void Create(IAmendTruckInventoryAdapter adapter, TruckLoadAmendLineItem item)
        {
            new AmendTruckInventoryController(adapter, item);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            // Hard goods allow the configured number of decimal places; other items allow whole
            // numbers only.
            this.maximumPrecisionAllowed = this.amendItem.IsHardGood ? this.deviceConfig.MaxHardGoodQuantityPrecision : 0;
            this.originalQuantityOnTruck = this.amendItem.QuantityOnTruck;
            this.Adapter.AmendReason = new Input<string>(
                initialValue: this.amendReason,
                afterValueChanged: amendReason => { this.amendReason = amendReason; });

            this.Adapter.AmendReasonRequired = this.deviceConfig.AmendReasonRequired;
            this.Adapter.Done = this.Done;
            this.Adapter.ViewTitle = this.amendItem.ProductCodeName ?? LocalizableStrings.UnknownProductCodeViewTitle;
            this.Adapter.WarningMessage = LocalizableStrings.AmendTruckInventoryWarningMessage;

            this.Load();
        }

        protected void Load()
        {
            // QuantityChanged adds a delta and SetQuantity sets an absolute value; both return the
            // resulting quantity, or -1 when there is no item.
            this.Adapter.QuantityChanged = (delta, li) => this.amendItem == null ? -1 : this.SetQuantityOnTruck(this.amendItem, this.amendItem.QuantityOnTruck + delta);
            this.Adapter.SetQuantity = (quantity, li) => this.amendItem == null ? -1 : this.SetQuantityOnTruck(this.amendItem, quantity);
        }

        private decimal SetQuantityOnTruck(TruckLoadAmendLineItem amendedItem, decimal quantity)
        {
            // A negative result is refused unless the stored quantity is already negative. For
            // example, 2 with a delta of -3 gives -1, so the quantity stays 2 and 2 is returned.
            if (quantity >= 0 || amendedItem.QuantityOnTruck < 0)
            {
                amendedItem.QuantityOnTruck = quantity;
            }

            return amendedItem.QuantityOnTruck;
        }

        private void Done()
        {
            if (!this.amendItem.QuantityOnTruck.IsWithinPrecision(this.maximumPrecisionAllowed))
            {
                this.Adapter.WarningMessage = LocalizableStrings.QuantityMaxDecimalPlacesAllowedMessage.FormatUsing(this.maximumPrecisionAllowed);
                return;
            }

            // The reason is required only when the quantity differs from its starting value and
            // the config demands a reason.
            if (this.amendItem.QuantityOnTruck != this.originalQuantityOnTruck &&
                string.IsNullOrWhiteSpace(this.amendReason) && this.deviceConfig.AmendReasonRequired)
            {
                this.Adapter.WarningMessage = LocalizableStrings.PleaseProvideAnAmendReason;
            }
            else
            {
                // The third tuple value tells the caller whether the quantity changed at all.
                this.Adapter.SuccessAndDismiss((this.amendItem, this.amendReason, this.amendItem.QuantityOnTruck != this.originalQuantityOnTruck));
            }
        }
    }
}
