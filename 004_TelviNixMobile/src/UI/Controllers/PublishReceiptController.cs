/*
 * Runs the receipt screen of an action, offering email delivery alongside HTML or Bluetooth
 * thermal printing. Initialization sets up email controls from the holder's stored receipt address
 * and a user-editable field of extra addresses, then chooses a print strategy, getting a delivery
 * counter first when required. Default addresses live in defaultEmailAddressList through the
 * DefaultEmailAddresses property. OnEmailChanged merges the defaults with typed addresses into the
 * action's ReceiptEmail. ValidateNext blocks moving on after a failed counter retrieval or an
 * invalid address. BeforeNextAsync fills in defaults and may prompt to open the truck manifest by
 * storing a transfer request in AppData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Devices;
using ServiceStack;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Exceptions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;

namespace TelviNix.Mobile.UI.Controllers
{
    public class PublishReceiptController : BaseActionController<IPublishReceiptAdapter, IActionSupportsThermalPrinting, PublishReceiptController>,
        IBluetoothPowerEventHandler, IZplPreviewSource
    {
        /// <summary>
        /// Services come from the container. The Bluetooth provider is read from the adapter handed
        /// to the base constructor.
        /// </summary>
        public PublishReceiptController(IPublishReceiptAdapter adapter) : base(adapter)
        {
            capabilities = IoC.Resolve<ICapabilities>();
            deviceConfig = IoC.Resolve<DeviceConfigManager>().Current;
            holderRepository = IoC.Resolve<HolderRepository>();
            logger = IoC.Resolve<ILogger>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            bluetoothProvider = Adapter.BluetoothProvider;
            eventTracker = IoC.Resolve<IEventTracker>();
            appData = IoC.Resolve<AppData>();
        }

        private readonly ICapabilities capabilities;
        private readonly DeviceConfig deviceConfig;
        private readonly HolderRepository holderRepository;
        private readonly ILogger logger;
        private readonly IPreferencesManager preferencesManager;
        private readonly IBluetoothProvider bluetoothProvider;

        /// <summary>
        /// Set only when counter retrieval fails and never reset. While set, ValidateNext refuses
        /// to proceed.
        /// </summary>
        private bool deliveryCounterRetrievalFailed;
        /// <summary>
        /// Null until ConfigureEmailControls assigns DefaultEmailAddresses, then a distinct
        /// sequence of addresses.
        /// </summary>
        private IEnumerable<string> defaultEmailAddressList;
        /// <summary>
        /// Assigned only in ConfigureBluetoothPrinting, so OnReceiptPrinterSelected relies on that
        /// path having run.
        /// </summary>
        private ChooseReceiptPrinterComponentController choosePrinterController;
        private readonly AppData appData;
        private readonly IEventTracker eventTracker;


        /// <summary>
        /// Finds the stored holder matching the example. A null holder or no match yields null.
        /// </summary>
        private string GetDefaultEmailAddress(Holder exampleHolder)
        {
            if (exampleHolder == null)
            {
                return null;
            }

            return holderRepository
                .GetByExample(exampleHolder)?
                .DeliveryReceiptEmailAddress;
        }



        public static PublishReceiptController Create(IPublishReceiptAdapter adapter)
        {
            var controller = new PublishReceiptController(adapter);
            
            return controller;
        }
        

        /// <summary>
        /// Email controls are configured before printing, so they appear even if counter retrieval
        /// later fails.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            SetGoBackBehavior();
            Adapter.OnPrinted = OnPrinted;
            Adapter.ShowBluetoothPrintingControls = false;

            if (Action is IActionSupportsDocumentEmail { IsEmailReceiptEnabled: true } emailAction)
            {
                ConfigureEmailControls(emailAction);
            }

            

            await ConfigurePrinting();
        }

        /// <summary>
        /// This method is reached only when email receipts are enabled.
        /// </summary>
        private void ConfigureEmailControls(IActionSupportsDocumentEmail emailAction)
        {
            Adapter.ShowEmailControls = true;

            // When SaveStateIfChanged reports true for the holder key, the saved receipt email is
            // cleared so it is not carried over.
            if (Action.SaveStateIfChanged(ActionDataType.Holder.Key))
            {
                emailAction.ReceiptEmail = null;
            }

            // Setting this fills defaultEmailAddressList. A null holder address yields an empty
            // list, and the getter then returns null.
            DefaultEmailAddresses = GetDefaultEmailAddress(emailAction.Holder);

            Adapter.DefaultEmailAddress = DefaultEmailAddresses;
            Adapter.ShowDefaultEmailAddress = DefaultEmailAddresses.HasValue();
            Adapter.DefaultEmailReceiptLabel = LocalizableStrings.DefaultEmailReceiptTo;

            // The field starts with the saved ReceiptEmail minus the default addresses. Each edit
            // is merged back through OnEmailChanged.
            Adapter.AdditionalEmailAddress = new Input<string>(
                GetAdditionalEmailAddresses(emailAction.ReceiptEmail),
                val => OnEmailChanged(val, emailAction));

            Adapter.AdditionalEmailMaxLength = MaxLengths.Email;
            Adapter.ShowAdditionalEmailAddress = AllowEmailingDeliveryReceiptCopies;
            Adapter.AdditionalEmailAddressLabel = LocalizableStrings.AdditionalEmailReceiptTo;
            // Warns that no receipt will be sent only when there is no default address and extra
            // copies cannot be entered.
            Adapter.WarningMessage = DefaultEmailAddresses.DoesNotHaveValue() && !AllowEmailingDeliveryReceiptCopies ?
                LocalizableStrings.ReceiptWillNotBeSent : string.Empty;
        }

        /// <summary>
        /// The counter is requested only when some strategy applies. A failure also sets
        /// deliveryCounterRetrievalFailed, so the screen offers no printing and cannot advance.
        /// </summary>
        private async Task ConfigurePrinting()
        {
            var strategy = GetPrintStrategy();
            if (strategy == ReceiptPrintStrategy.None) return;

            if (Action.RequiresDeliveryCounter && Action is DeliveryAction action)
            {
                if (!await IncrementRequiredDeliveryCounter(action.Order)) return;
            }

            switch (strategy)
            {
                case ReceiptPrintStrategy.Html:
                {
                    ConfigureHtmlPrinting();
                    break;
                }
                case ReceiptPrintStrategy.Bluetooth:
                {
                    ConfigureBluetoothPrinting();
                    break;
                }
            }
        }

        private void SetGoBackBehavior()
        {
            // This only sets the message and never clears it. Printed plus a disallowing config
            // blocks going back.
            if (Action.PrintedDate.HasValue && !deviceConfig.AllowBackNavigationAfterSignatureOrReceiptPrint)
            {
                Adapter.GoBackErrorMessage = LocalizableStrings.UnableToGoBackAfterPrinting;
            }
        }

        /// <summary>
        /// Reached through the adapter hook and after a successful Bluetooth print. It locks
        /// navigation at once, then saves crash recovery.
        /// </summary>
        private void OnPrinted()
        {
            Action.PrintedDate = DateTime.Now;
            SetGoBackBehavior();
            SaveCrashRecovery();
        }


        /// <summary>
        /// With no print capability the result is None. An HTML-capable action with a template
        /// gives Html. Otherwise enabled thermal printing gives Bluetooth, and anything else gives
        /// None.
        /// </summary>
        ReceiptPrintStrategy GetPrintStrategy()
        {
            if (!capabilities.CanPrint) return ReceiptPrintStrategy.None;
            
            if (CanUseHtmlTemplate)
            {
                if (Action is IActionSupportsHtmlAndThermalPrinting {HtmlTemplateHasValue: true})
                {
                    return ReceiptPrintStrategy.Html;
                }
            }

            if (!Action.IsThermalReceiptPrintingEnabled) return ReceiptPrintStrategy.None;

            return ReceiptPrintStrategy.Bluetooth;
        } 


        private bool CanUseHtmlTemplate => capabilities.CanUseHtmlReceipt && (Action is IActionSupportsHtmlAndThermalPrinting);

        private void ConfigureHtmlPrinting()
        {
            var htmlDocument = (Action as IActionSupportsHtmlAndThermalPrinting)?.GetHtmlDocument();


            // A null or empty document leaves the adapter untouched, so no web view appears.
            if (htmlDocument.IsNullOrEmpty()) return;

            // The handler is assigned before HtmlReceipt, and the web view is shown only after the
            // template loads.
            Adapter.OnHtmlTemplateLoaded = () =>
            {
                Adapter.ShowWebViewPrinting = true;
                logger.Verbose($"Delivery Receipt loaded in WebView");
            };


            Adapter.HtmlReceipt = htmlDocument;

            Adapter.PrintHtmlTemplateLabel = LocalizableStrings.PrintReceiptButton;
        }

        private async Task<bool> IncrementRequiredDeliveryCounter(Order order)
        {
            // Item1 is success and Item2 is the failure message.
            var result = await Adapter.ShowProgressIndicatorFor(async () =>
            {
                return await order.SetPodDeliveryCounter();
            },
            message: LocalizableStrings.RetrievingNextDeliveryCounterMessage);

            if (!result.Item1)
            {
                await Adapter.ShowErrorMessageAsync(result.Item2);
                deliveryCounterRetrievalFailed = true;
                return false;
            }

            return true;
        }


        private void ConfigureBluetoothPrinting()
        {

            Adapter.ShowBluetoothPrintingControls = true;
            // This is a snapshot of CanPrint. IsPrintingAllowed re-evaluates it on every call.
            Adapter.IsPrintButtonEnabled = CanPrint;
            Adapter.IsPrintingAllowed = () => CanPrint;

            Adapter.PrintDeliveryReceipt = PrintDeliveryReceipt;
                
            
            Adapter.Instructions = GetInstructions();
            choosePrinterController = new ChooseReceiptPrinterComponentController(Adapter.ChoosePrinterComponent, Adapter)
            {
                OnPrinterSelected = OnReceiptPrinterSelected,
                SelectedPrinter = preferencesManager.ReceiptPrinter
            };
        }

        private bool AllowEmailingDeliveryReceiptCopies => deviceConfig.AllowEmailingDeliveryReceiptCopies;

        /// <summary>
        /// Called by the chooser and by the print service. CanPrint reads the stored preference,
        /// not printerInfo.
        /// </summary>
        private void OnReceiptPrinterSelected(BluetoothPrinterInfo printerInfo)
        {
            choosePrinterController.SelectedPrinter = printerInfo;
            Adapter.IsPrintButtonEnabled = CanPrint;
            Adapter.Instructions = GetInstructions();
        }


        /// <summary>
        /// Example: defaults a@x;b@x and input "a@x,c@x;c@x" split into a@x, c@x, c@x. Distinct
        /// leaves a@x and c@x, and excluding defaults gives "c@x". A null input gives an empty
        /// string. Spaces are not trimmed.
        /// </summary>
        private string GetAdditionalEmailAddresses(string defaultEmail)
        {
            var allEmailAddresses = defaultEmail?
                .Split(',', ';')
                .Distinct();
            var additionalEmails = allEmailAddresses?
                .Where(NotInDefaultEmailAddressList) ?? Array.Empty<string>();
            var result = string.Join(";", additionalEmails);

            return result;
        }

        private bool NotInDefaultEmailAddressList(string emailAddress)
        {
            // With a null list, Contains yields null, which is not true, so every address counts
            // as additional.
            return defaultEmailAddressList?.Contains(emailAddress) != true;
        }

        private string DefaultEmailAddresses
        {
            // Example: a stored value of "a@x,b@x;" becomes a@x, b@x and an empty entry. The
            // getter joins them to "a@x;b@x;" and TrimEnd yields "a@x;b@x". With no items it
            // returns null.
            get => defaultEmailAddressList.HasItems() ? string.Join(";", defaultEmailAddressList).TrimEnd(',', ';') : null;
            set => defaultEmailAddressList = value?.Replace(',', ';').Split(';').Distinct() ?? new List<string>();
        }


        /// <summary>
        /// All four conditions must hold for the print button to be enabled.
        /// </summary>
        private bool CanPrint => Action.IsThermalReceiptPrintingEnabled &&
                                 bluetoothProvider.IsBluetoothEnabled &&
                                 !SignLater &&
                                 preferencesManager.ReceiptPrinter != null;
        

        private bool SignLater => (Action as ICollectSignatureAction)?.SignLater ?? false;


        /// <summary>
        /// Sign-later wins over the Bluetooth message. The result is empty when Bluetooth is on,
        /// even without a printer.
        /// </summary>
        private string GetInstructions() => SignLater ? LocalizableStrings.SignLaterPrinterInstructions :
                                !bluetoothProvider.IsBluetoothEnabled ? LocalizableStrings.EnableBluetoothToPrintReceiptMessage :
                                string.Empty;



        /// <summary>
        /// Example: defaults a@x and typed "b@x,a@x" combine to "a@x;b@x,a@x", which normalizes to
        /// "a@x;b@x". Clearing the field gives "a@x;", which trims to "a@x", so defaults are kept
        /// in ReceiptEmail.
        /// </summary>
        private void OnEmailChanged(string value, IActionSupportsDocumentEmail action)
        {
            var allEmails = DefaultEmailAddresses.HasValue() ? $"{DefaultEmailAddresses};{value}" : value;
            var allUniqueEmailAddresses = allEmails.Replace(',', ';')
                .Split(';')
                .Distinct();
            action.ReceiptEmail = string.Join(";", allUniqueEmailAddresses).TrimEnd(',', ';');

            Adapter.NextLabel = Action.LastViewMenuLabelIsSave ? LocalizableStrings.MenuSave : LocalizableStrings.MenuDone;
        }

        
        /// <summary>
        /// Counter failure is checked first. Non-email actions and disabled email pass. Otherwise
        /// ReceiptEmail falls back to the defaults for validation, and an empty ReceiptEmail
        /// reports EmailIsRequired rather than InvalidEmailAddress.
        /// </summary>
        protected override bool ValidateNext()
        {
            if (deliveryCounterRetrievalFailed)
            {
                Adapter.WarningMessage = LocalizableStrings.FailedToGetNextDeliveryCounter;
                return false;
            }

            if (Action is not IActionSupportsDocumentEmail action || action.IsEmailReceiptDisabled)
            {
                Adapter.WarningMessage = null;
                return true;
            }

            var allEmails = action.ReceiptEmail.ValueOr(DefaultEmailAddresses);

            if (new ValidEmailSpecification().IsSatisfiedBy(allEmails))
            {
                Adapter.WarningMessage = null;
                return true;
            }

            Adapter.WarningMessage = action.ReceiptEmail.DoesNotHaveValue() ?
                LocalizableStrings.EmailIsRequired :
                LocalizableStrings.InvalidEmailAddress;
            return false;
        }

        /// <summary>
        /// An empty ReceiptEmail is filled with the defaults so the action carries the addresses
        /// used for validation.
        /// </summary>
        protected override async Task BeforeNextAsync()
        {
            await base.BeforeNextAsync();
            if (Action is IActionSupportsDocumentEmail { IsEmailReceiptEnabled: true } action &&
                action.ReceiptEmail.DoesNotHaveValue())
            {
                action.ReceiptEmail = DefaultEmailAddresses;
            }

            // The manifest prompt appears only when the config asks for it and the session's
            // inventory location is a truck.
            if (deviceConfig.PromptToPrintManifestAfterDelivery && IsInventoryLocationSetToTruck())
            {
                var promptToViewTruckInventory = await Adapter.ConfirmAsync(LocalizableStrings.ConfirmViewTruckInventoryTitle,
                    LocalizableStrings.ConfirmViewTruckInventory,
                    LocalizableStrings.Yes,
                    LocalizableStrings.No);

                // Declining leaves nothing stored. Accepting stores the transfer request before
                // navigation continues.
                if (promptToViewTruckInventory)
                {
                    SetDataForActionTransfer();
                }
            }
        }

        private bool IsInventoryLocationSetToTruck()
        {
            // A missing preferences manager, session or location yields false.
            var inventoryLocation = preferencesManager?.AuthenticationSession?.InventoryLocation;

            if (inventoryLocation == null)
            {
                return false;
            }

            return inventoryLocation.Type == LocationType.Truck;
        }

        private async Task PrintDeliveryReceipt()
        {
            // Everything runs under one progress indicator. Bluetooth off shows an error, and a
            // denied permission check stops silently. Only a successful print calls OnPrinted.
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                if (bluetoothProvider.IsBluetoothDisabled)
                {
                    await Adapter.ShowErrorMessageAsync(LocalizableStrings.EnableBluetoothTryAgainMessage, LocalizableStrings.BluetoothMustBeEnabled);
                    return;
                }

                if (!await CheckAndRequestBluetoothPermissions(false)) return;

                var printService = PrintService<BluetoothPrinterInfo>.ForReceiptPrinter(Adapter, OnReceiptPrinterSelected);

                var success = await printService.Print(Action.GetThermalPrinterReceiptPrintJobs);

                if (success)
                {
                    OnPrinted();
                }
            }, message: LocalizableStrings.PreparingPrintJobsProgressMessage);
        }
        
        /// <summary>
        /// Enabling and disabling both just recompute the button state and instructions
        /// synchronously.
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


        private void OnBluetoothPowerStateChanged()
        {
            Adapter.IsPrintButtonEnabled = CanPrint;
            Adapter.Instructions = GetInstructions();
        }

        private void SetDataForActionTransfer()
        {
            // Tracks the event, then stores the request in AppData under the key
            // "transferActionRequest".
            eventTracker.TrackEvent($"Save and Open Truck Manifest");
            var transferActionRequest = GetTransferActionRequest();
            appData.Set("transferActionRequest", transferActionRequest);
        }

        private TransferActionRequest GetTransferActionRequest()
        {
            // The ActionId is a fixed value.
            var request = new TransferActionRequest
            {
                ActionId = 10011
            };
            return request;
        }

        /// <summary>
        /// Preview is offered only on Android with thermal printing enabled.
        /// </summary>
        public bool CanPreviewZpl => DeviceInfo.Platform == DevicePlatform.Android && Action.IsThermalReceiptPrintingEnabled;

        
        public string ZplPreviewInstructions
        {
            get
            {
                // With no printer chosen, null is not Zebra, so instructions are returned.
                if (preferencesManager.ReceiptPrinter?.PrinterLanguage != PrinterLanguage.Zebra)
                {
                    return LocalizableStrings.PreviewDeliveryReceiptInstructions;
                }

                return null;
            }
        }



        public string ZplMenuLabel => LocalizableStrings.PreviewDeliveryReceipt;
        public string UnableToGenerateZplPreviewMessage => LocalizableStrings.UnableToGenerateReceiptErrorMessage;



        /// <summary>
        /// Jobs are always generated for Zebra regardless of the selected printer. Only the first
        /// is previewed, and the result is null when none exist.
        /// </summary>
        public PrintJob GetZplPreviewData()
        {
            var printJobs = Action.GetThermalPrinterReceiptPrintJobs(PrinterLanguage.Zebra);

            return printJobs.FirstOrDefault();
        }
    }
}
