/*
 * Drives the screen for entering the details of one delivery service line item. Initialization
 * reads the workflow options and fills the adapter from the line item and the device config. It
 * then wires up the resolution-code picker, the serial-number and notes inputs, and, when enabled,
 * a unit-price override component. Changes to the picker and inputs call Validate, which keeps
 * Adapter.CanContinue up to date. GetResult packages the entered values into a ProductEntryResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class EnterDeliveryServiceItemDetailsController : BaseSecondaryWorkflowController<IEnterDeliveryServiceItemDetailsAdapter, EnterDeliveryServiceItemDetailsController>
    {
        private readonly INavigationProvider navigationProvider;
        /// <summary>
        /// Read from the manager's Current once, in the constructor, and used by both the adapter
        /// setup and Validate.
        /// </summary>
        private readonly DeviceConfig deviceConfig;

        private SearchableRowComponentController<DeliveryServiceReasonCode> resolutionCodeRow;
        private DeliveryEnterQuantityOptions options;
        private Input<string> serialNumberInput;
        private Input<string> notesInput;
        /// <summary>
        /// Starts as the line item's existing code and is replaced whenever the picker selects one;
        /// Validate blocks continuing while it is null.
        /// </summary>
        private DeliveryServiceReasonCode resolutionCode;
        /// <summary>
        /// Created only when options.EnableUnitPriceOverride is true; otherwise it stays null.
        /// </summary>
        private OverrideUnitPriceComponentController overrideUnitPriceComponent;

        public EnterDeliveryServiceItemDetailsController(IEnterDeliveryServiceItemDetailsAdapter adapter)
            : base(adapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();

            var deviceConfigManager = IoC.Resolve<IDeviceConfigManager>();
            deviceConfig = deviceConfigManager.Current;
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // Both the line item being edited and the price-override flag come from these options.
            options = Workflow.GetData<DeliveryEnterQuantityOptions>(Workflow.WorkflowOptionsKey);
            resolutionCode = options.LineItem.ResolutionCode;

            Adapter.ViewTitle = LocalizableStrings.ViewTitleServiceItemDetails;
            Adapter.ItemName = options.LineItem.ServiceProductCode.Name;
            Adapter.ItemDescription = options.LineItem.ServiceProductCode.Description;
            Adapter.Comments = options.LineItem.Comments;
            Adapter.NotesRequired = deviceConfig.NotesRequiredForServiceItems;
            // The serial number field is visible when the setting is Optional or Required, but
            // mandatory only when it is Required.
            Adapter.ShowSerialNumber = deviceConfig.CollectSerialNumberForServiceItems.In(FeatureTristateOptions.Optional, FeatureTristateOptions.Required);
            Adapter.SerialNumberRequired = deviceConfig.CollectSerialNumberForServiceItems == FeatureTristateOptions.Required;

            // A selection, whether keyed in or picked, replaces resolutionCode and re-runs
            // Validate.
            resolutionCodeRow = new SearchableRowComponentController<DeliveryServiceReasonCode>(Adapter.ResolutionCode, Adapter,
                SearchOptions.DeliveryServiceReasonCodes(true), new SearchableRowConfig<DeliveryServiceReasonCode>
                {
                    SelectedAction = (code, keyedIn) =>
                    {
                        resolutionCode = code;
                        Validate();
                    }
                });
            resolutionCodeRow.Initialize();
            // Shows the code preselected from the line item, or nothing when the line item has
            // none.
            resolutionCodeRow.DisplayText = resolutionCode?.Code;

            // Each input starts with the value stored on the line item and re-validates on every
            // change.
            serialNumberInput = new Input<string>(options.LineItem.SerialNumber, s => Validate());
            notesInput = new Input<string>(options.LineItem.Notes, s => Validate());
            Adapter.SerialNumber = serialNumberInput;
            Adapter.Notes = notesInput;
            Adapter.ScanSerialNumber = ScanSerialNumber;
            Adapter.SerialNumberMaxLength = MaxLengths.SerialNumber;

            if (options.EnableUnitPriceOverride)
            {
                Adapter.EnablePriceAdjustment = true;
                overrideUnitPriceComponent = new OverrideUnitPriceComponentController(
                    Adapter.OverrideUnitPriceComponentAdapter, Adapter, options.LineItem);
                overrideUnitPriceComponent.Initialize();
            }

            // Runs once here so CanContinue reflects the prefilled values before the user edits
            // anything.
            Validate();
        }

        private void Validate()
        {
            // All three conditions must hold. For example, with notes required, serial Optional
            // and a code chosen, blank notes give false; typing any note gives true. With serial
            // Required, a missing serial also gives false.
            Adapter.CanContinue =
                (!deviceConfig.NotesRequiredForServiceItems || notesInput.Value.HasValue())
                && (deviceConfig.CollectSerialNumberForServiceItems != FeatureTristateOptions.Required || serialNumberInput.Value.HasValue())
                && resolutionCode != null;
        }

        private async Task ScanSerialNumber()
        {
            var options = new ScanItemsOptions
            {
                Title = LocalizableStrings.ViewTitleScanSerialNumber,
                ItemType = ScanItemType.SerialNumber
            };

            // Only the first scanned item's tag is used. An empty result, or a blank tag on the
            // first item, leaves the serial number unchanged.
            var scannedItemResult = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, options);

            if (scannedItemResult.HasItems() && scannedItemResult[0].TagValueOrDefault().HasValue())
            {
                serialNumberInput.Value = scannedItemResult[0].TagValueOrDefault();
            }
        }

        protected override object GetResult()
        {
            // The keyboard is dismissed before the entered values are read into the result.
            Adapter.DismissKeyboard();

            return new ProductEntryResult
            {
                ServiceItemEntry = GetServiceItemEntry(),
                UnitPriceOverrideAmount = GetLineItemPriceOverrideAmount()
            };
        }

        private ServiceItemEntry GetServiceItemEntry()
        {
            // Blank notes are sent as string.Empty, while the serial number is passed as it
            // stands.
            return new ServiceItemEntry
            {
                LineNumber = options.LineItem.LineNumber,
                ResolutionCode = resolutionCode,
                SerialNumber = serialNumberInput.Value,
                Notes = notesInput.Value.HasValue() ? notesInput.Value : string.Empty,
                ServiceProductCode = options.LineItem.ServiceProductCode
            };
        }

        private MonetaryAmount GetLineItemPriceOverrideAmount()
        {
            // Null means no override, both when the feature is off and when the component was
            // never created.
            return options.EnableUnitPriceOverride && overrideUnitPriceComponent != null
                ? overrideUnitPriceComponent.GetOverrideAmount()
                : null;
        }
    }
}
