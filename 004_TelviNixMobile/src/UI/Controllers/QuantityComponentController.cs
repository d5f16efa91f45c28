/*
 * Edits a decimal quantity through a string input, with step buttons and clamping to a range. The
 * constructor resolves the device config, falls back to default options, and wires the adapter:
 * label, suffix, a max length taken from the digit count of MaxQuantity, increment and decrement
 * through Counter, and decimal precision when decimals are supported. Quantity parses the text,
 * and ValidateQuantities clamps this component and optionally a second one, then picks a localized
 * message by which of them failed.
 */
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.Controllers
{
    public class QuantityComponentController : BaseComponentController<IQuantityComponentAdapter, IAdapter>
    {
        private readonly Mobile.Models.DeviceConfig deviceConfig;
        private readonly QuantityOptions options;
        private Input<string> quantityInput;

        public QuantityComponentController(IQuantityComponentAdapter adapter, IAdapter parentAdapter, QuantityOptions options)
            : base(adapter, parentAdapter)
        {
            deviceConfig = IoC.Resolve<Infrastructure.IDeviceConfigManager>().Current;
            this.options = options ?? new QuantityOptions();

            Initialize();
        }

        private void Initialize()
        {
            // For example, a MaxQuantity of 999 gives "999" and a length of 3, and a MaxQuantity
            // of 999.5 gives a length of 5.
            var maxLength = options.MaxQuantity.ToString().Length;

            Adapter.MaxLength = maxLength;
            Adapter.Label = options.Label ?? Localization.LocalizableStrings.LabelQuantity;

            Adapter.Suffix = options.Suffix;
            Adapter.Decrement = () => Quantity = Services.Counter.DecrementQuantity(Quantity, options.MinQuantity, options.MaxQuantity);
            Adapter.Increment = () => Quantity = Services.Counter.IncrementQuantity(Quantity, options.MaxQuantity);

            // Only options that support decimals pass a DecimalPrecision of 12 and the device's
            // precision; all others pass null.
            var decimalPrecision = options.SupportsDecimals
                ? new DecimalPrecision(12, deviceConfig.MaxHardGoodQuantityPrecision)
                : null;

            // The input starts empty, so Quantity first reads as MinQuantity - 1. The change
            // callback ignores the text and only notifies the owner.
            quantityInput = new Input<string>("", s => options?.OnQuantityChanged?.Invoke(), decimalPrecision);

            Adapter.Quantity = quantityInput;
        }

        public decimal Quantity
        {
            get
            {
                if (!decimal.TryParse(quantityInput.Value, out var quantity))
                {
                    // Unparsable text falls below the minimum so that it fails validation. For
                    // example, with a minimum of 1, empty text reads as 0, and Validate then
                    // raises it to 1.
                    quantity = options.MinQuantity - 1;
                }
                
                return quantity;
            }
            set
            {
                quantityInput.Value = value.Normalize();
            }
        }

        /// <summary>
        /// Clamps the value into range and returns false whenever it had to clamp, so the field
        /// shows the corrected value while the caller reports the error. For example, with a max of
        /// 99, an input of 150 becomes 99 and the result is false.
        /// </summary>
        private bool Validate()
        {
            if (Quantity > options.MaxQuantity)
            {
                Quantity = options.MaxQuantity;
                return false;
            }

            if (Quantity < options.MinQuantity)
            {
                Quantity = options.MinQuantity;
                return false;
            }

            return true;
        }

        public bool ValidateQuantities(bool validateBothQuantities, QuantityComponentController secondaryQuantity, out string message)
        {
            message = null;

            var valid = Validate();
            // secondaryQuantity is touched only when validateBothQuantities is true.
            var secondaryValid = validateBothQuantities ? secondaryQuantity.Validate() : true;

            if (valid && secondaryValid)
            {
                return true;
            }

            string messageFormat;

            if (!valid && !secondaryValid)
            {
                messageFormat = Localization.LocalizableStrings.ShipReturnQuantitiesOutOfRangeMessage;
            }
            else if (!valid)
            {
                messageFormat = validateBothQuantities
                    ? Localization.LocalizableStrings.ShipQuantityBelowMinimumMessage
                    : Localization.LocalizableStrings.QuantityOutOfRangeMessage;
            }
            else
            {
                messageFormat = Localization.LocalizableStrings.ReturnQuantityBelowMinimumMessage;
            }

            // Every message is formatted with this component's MinQuantity, even when only the
            // secondary quantity failed.
            message = messageFormat.FormatUsing(options.MinQuantity);

            return false;
        }
    }
}
