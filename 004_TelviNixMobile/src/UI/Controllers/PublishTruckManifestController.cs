/*
 * Drives a modal screen that captures a signer's name and signature for the current truck-load
 * action and then stores a manifest record. Initialization wires the adapter's Done and Cancel
 * callbacks, sets a printed date if none exists, binds the name input and signature event, and
 * picks one print path: an HTML document shown in a web view, Bluetooth thermal printing with a
 * printer chooser, or no printing. Bluetooth power events and printer selection refresh the print
 * button and instructions through CanPrint and GetInstructions. Done stores a
 * PrintTruckLoadManifestAction built from the action's data and then dismisses; Cancel dismisses
 * with the signature data and stores nothing.
 */
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using Microsoft.Maui.Devices;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.Controllers
{
    public class PublishTruckManifestController : BaseModalController<IPublishTruckManifestAdapter, PublishTruckManifestController>,
        IBluetoothPowerEventHandler, IZplPreviewSource
    {
        private readonly IBluetoothProvider bluetoothProvider;
        private readonly IPreferencesManager preferencesManager;
        private readonly ICapabilities capabilities;
        private ChooseReceiptPrinterComponentController choosePrinterController;
        private Input<string> signersNameInput;

        /// <summary>
        /// True only when Bluetooth is on and a receipt printer is saved; a null provider or
        /// preferences manager counts as false.
        /// </summary>
        private bool CanPrint => (bluetoothProvider?.IsBluetoothEnabled ?? false) && preferencesManager?.ReceiptPrinter != null;

        /// <summary>
        /// The HTML path needs both the device capability and a template on the action.
        /// </summary>
        private bool CanUseHtmlTemplate => capabilities.CanUseHtmlReceipt && Action.HtmlTemplateHasValue;

        /// <summary>
        /// Re-read from AppData.CurrentAction on every access; the as cast gives null when the
        /// current action is of another type.
        /// </summary>
        private static TruckLoadInventoryAction Action => AppData.CurrentAction as TruckLoadInventoryAction;

        /// <summary>
        /// The preview uses only the first Zebra print job, or null when the action produces none.
        /// </summary>
        public PrintJob GetZplPreviewData() =>
            Action.GetThermalPrinterReceiptPrintJobs(PrinterLanguage.Zebra).FirstOrDefault();

        public bool CanPreviewZpl => DeviceInfo.Platform == DevicePlatform.Android;

        public string UnableToGenerateZplPreviewMessage =>
            LocalizableStrings.UnableToGenerateReceiptErrorMessage;

        public string ZplMenuLabel => LocalizableStrings.PreviewManifest;

        /// <summary>
        /// Instructions appear whenever the saved printer is not Zebra, including when no printer
        /// is saved; otherwise this returns null.
        /// </summary>
        public string ZplPreviewInstructions =>
            preferencesManager.ReceiptPrinter?.PrinterLanguage != PrinterLanguage.Zebra
                ? LocalizableStrings.PreviewDeliveryReceiptInstructions
                : null;

        /// <summary>
        /// The Bluetooth provider comes from the adapter, while the preferences and capabilities
        /// come from the IoC container.
        /// </summary>
        public PublishTruckManifestController(IPublishTruckManifestAdapter adapter) : base(adapter)
        {
            bluetoothProvider = Adapter.BluetoothProvider;
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            capabilities = IoC.Resolve<ICapabilities>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.Done = Done;
            Adapter.Cancel = Cancel;

            // Only the first opening sets PrintedDate, so reopening the modal keeps the earlier
            // time.
            if (Action.PrintedDate.DoesNotHaveValue())
            {
                Action.PrintedDate = DateTime.Now;
            }

            // The input starts with the action's current name. Each change writes the name to the
            // action, copies it to the signature component and revalidates, so signing unlocks as
            // soon as a name is entered.
            signersNameInput = new Input<string>(Action.SignersName, name =>
            {
                Action.SignersName = name;
                Adapter.SignatureComponent.SignersName = name;
                Validate();
            });

            Adapter.SignersName = signersNameInput;

            // Each captured signature replaces the action's SignatureData.
            Adapter.SignatureComponent.OnSignatureAdded += bytes =>
            {
                Action.SignatureData = new SignatureData
                {
                    Bytes = bytes
                };
            };

            // The Bluetooth controls start hidden, and only the Bluetooth strategy shows them
            // again.
            Adapter.ShowBluetoothPrintingControls = false;

            switch (GetPrintStrategy())
            {
                case ReceiptPrintStrategy.Html:
                    await ConfigureHtmlPrintingAsync();
                    break;

                case ReceiptPrintStrategy.Bluetooth:
                    ConfigureBluetoothPrinting();
                    break;

                case ReceiptPrintStrategy.None:
                    break;
            }

            // This final pass sets the signing state and prompt for any name that was already on
            // the action.
            Validate();
        }

        public static PublishTruckManifestController Create(IPublishTruckManifestAdapter adapter) => new PublishTruckManifestController(adapter);

        /// <summary>
        /// The checks run in a fixed order: device print capability, then the HTML template, then
        /// the thermal setting. For example, a device that can print HTML receipts and has a
        /// template gets Html even when thermal printing is enabled.
        /// </summary>
        private ReceiptPrintStrategy GetPrintStrategy()
        {
            if (!capabilities.CanPrint)
            {
                return ReceiptPrintStrategy.None;
            }

            if (CanUseHtmlTemplate && Action != null)
            {
                return ReceiptPrintStrategy.Html;
            }

            if (!Action.IsThermalReceiptPrintingEnabled)
            {
                return ReceiptPrintStrategy.None;
            }

            return ReceiptPrintStrategy.Bluetooth;
        }

        /// <summary>
        /// The Bluetooth-off message takes precedence over the missing-printer message; the result
        /// is an empty string when both are ready.
        /// </summary>
        private string GetInstructions()
        {
            if (!bluetoothProvider.IsBluetoothEnabled) return LocalizableStrings.EnableBluetoothToPrintReceiptMessage;

            return preferencesManager?.ReceiptPrinter == null
                ? LocalizableStrings.PrinterInstructionsBluetoothEnabledPrinterIsNotSelected
                : string.Empty;
        }

        private async Task PrintTruckManifest()
        {
            // The whole print runs under the progress indicator: Bluetooth is checked first, then
            // permissions, then the jobs are sent.
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                if (bluetoothProvider.IsBluetoothDisabled)
                {
                    await Adapter.ShowErrorMessageAsync(LocalizableStrings.EnableBluetoothTryAgainMessage, LocalizableStrings.BluetoothMustBeEnabled);
                    return;
                }

                // A refused permission shows its message and stops the print.
                if (!await CheckAndRequestBluetoothPermissions(suppressErrorMessage: false))
                {
                    return;
                }

                // OnReceiptPrinterSelected is passed in so that a printer chosen through the
                // service also updates the chooser and the button state.
                var printService = PrintService<BluetoothPrinterInfo>.ForReceiptPrinter(Adapter, OnReceiptPrinterSelected);

                // The method group is passed, so the service itself decides when to build the
                // thermal jobs.
                await printService.Print(Action.GetThermalPrinterReceiptPrintJobs);
            }, message: LocalizableStrings.PreparingPrintJobsProgressMessage);
        }

        /// <summary>
        /// Both power handlers only recompute the button state and instructions.
        /// </summary>
        public Task OnBluetoothEnabled()
        {
            OnBluetoothPowerStateChanged();

            return Task.CompletedTask;
        }

        public Task OnBluetoothDisabled()
        {
            OnBluetoothPowerStateChanged();

            return Task.CompletedTask;
        }

        private void Cancel()
        {
            // Cancel still reports success with the current signature data, but no manifest record
            // is stored.
            Adapter.SuccessAndDismiss(Action.SignatureData);
        }

        private void ConfigureBluetoothPrinting()
        {
            Adapter.ShowBluetoothPrintingControls = true;
            Adapter.IsPrintButtonEnabled = CanPrint;

            // This is a predicate rather than a value, so CanPrint is evaluated again each time it
            // is asked.
            Adapter.IsPrintingAllowed = () => CanPrint;
            Adapter.PrintTruckManifest = PrintTruckManifest;
            Adapter.Instructions = GetInstructions();

            // choosePrinterController is created only here, so OnReceiptPrinterSelected depends on
            // the Bluetooth path having been configured.
            choosePrinterController = new ChooseReceiptPrinterComponentController(Adapter.ChoosePrinterComponent, Adapter)
            {
                OnPrinterSelected = OnReceiptPrinterSelected,
                SelectedPrinter = preferencesManager.ReceiptPrinter
            };
        }

        private async Task ConfigureHtmlPrintingAsync()
        {
            // The variable is declared as a typed null so the lambda below can assign it.
            var htmlManifest = (string)null;

            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                // Task.Run moves document generation off the calling thread while the indicator
                // shows.
                htmlManifest = await Task.Run(() => Action.GetHtmlDocument());
            }, message: LocalizableStrings.LoadingManifestMessage);

            // A missing or empty document leaves the web view hidden and the HTML properties
            // unset.
            if (htmlManifest.DoesNotHaveValue()) return;

            // The web view becomes visible only after the template reports that it has loaded.
            Adapter.OnHtmlTemplateLoaded = () => Adapter.ShowWebViewPrinting = true;
            Adapter.HtmlManifest = htmlManifest;
            Adapter.PrintHtmlTemplateLabel = LocalizableStrings.PrintManifestButton;
        }

        /// <summary>
        /// async void because it is assigned as the adapter's Done callback. The modal dismisses
        /// after the save finishes, even when the save stored nothing.
        /// </summary>
        private async void Done()
        {
            await SaveManifestRecord();

            Adapter.DismissModal();
        }

        private async Task SaveManifestRecord()
        {
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                var userLocation = preferencesManager?.AuthenticationSession?.InventoryLocation;

                // With no inventory location on the session, nothing is stored, but Done still
                // dismisses the modal.
                if (userLocation == null) return;

                var actionState = new ActionState
                {
                    MobileAction = MobileAction.PrintTruckLoadInventoryAction,
                };

                // UserLocationId comes from the session's DefaultLocationTId, while the origin
                // location comes from the inventory location's TId; these are two separate session
                // values.
                var action = new PrintTruckLoadManifestAction(actionState)
                {
                    PrintItems = Action.PrintItemsForRecord,
                    FormattedPrintContent = Action.GetFormattedManifestContent(),
                    UserLocationId = preferencesManager.AuthenticationSession.DefaultLocationTId,
                    Signature = Action.SignatureData,
                    SignerName = Action.SignersName
                };

                // The inventory location's TId is stored as a nullable int under OriginLocationId.
                action.SetActionData(ActionDataType.OriginLocationId, (int?)userLocation.TId);

                await action.Store(preferencesManager.AuthenticationSession, ServerConfig);
            }, message: LocalizableStrings.SavingPrintTruckManifestRecord);
        }

        private void OnBluetoothPowerStateChanged()
        {
            Adapter.IsPrintButtonEnabled = CanPrint;
            Adapter.Instructions = GetInstructions();
        }

        private void OnReceiptPrinterSelected(BluetoothPrinterInfo printerInfo)
        {
            // Updates the chooser's selection before the button state and instructions are
            // refreshed.
            choosePrinterController.SelectedPrinter = printerInfo;

            Adapter.IsPrintButtonEnabled = CanPrint;
            Adapter.Instructions = GetInstructions();
        }

        private void Validate()
        {
            // Signing is enabled from the action's name, while the prompt reads the input's value;
            // the input callback keeps the two in step.
            var hasSignersName = Action.SignersName.HasValue();

            Adapter.SignatureComponent.CanSign = hasSignersName;

            Adapter.SignatureComponent.PromptText = signersNameInput.Value.HasValue()
                ? LocalizableStrings.TapHereToSign
                : LocalizableStrings.EnterSignersNameFirst;
        }
    }
}
