/*
 * Runs a receipt-printing screen for an action. At initialization it picks an HTML (web view)
 * receipt, Bluetooth thermal printing or no printing, gets a delivery counter first when the
 * action needs one, and then pushes labels, callbacks and enabled states into the adapter. A
 * successful print, a printer choice or a Bluetooth power change each recompute the print button
 * state and instructions from CanPrint and GetInstructions. Printing stamps PrintedDate, which
 * SetGoBackBehavior uses to block back navigation. The controller also serves as a ZPL preview
 * source.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Devices;
using ServiceStack;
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

namespace TelviNix.Mobile.UI.Controllers
{
    public class PublishPrintReceiptController : BaseActionController<IPublishPrintReceiptAdapter, IActionSupportsThermalPrinting, PublishPrintReceiptController>,
        IBluetoothPowerEventHandler, IZplPreviewSource
    {
        /// <summary>
        /// Services come from the container. The Bluetooth provider is read from the adapter handed
        /// to the base constructor.
        /// </summary>
        public PublishPrintReceiptController(IPublishPrintReceiptAdapter adapter) : base(adapter)
        {
            capabilities = IoC.Resolve<ICapabilities>();
            deviceConfig = IoC.Resolve<DeviceConfigManager>().Current;
            logger = IoC.Resolve<ILogger>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            bluetoothProvider = Adapter.BluetoothProvider;
        }

        private readonly ICapabilities capabilities;
        private readonly DeviceConfig deviceConfig;
        private readonly ILogger logger;
        private readonly IPreferencesManager preferencesManager;
        private readonly IBluetoothProvider bluetoothProvider;

        /// <summary>
        /// Assigned only in ConfigureBluetoothPrinting, so OnReceiptPrinterSelected relies on that
        /// path having run.
        /// </summary>
        private ChooseReceiptPrinterComponentController choosePrinterController;
        


        public static PublishPrintReceiptController Create(IPublishPrintReceiptAdapter adapter)
        {
            var controller = new PublishPrintReceiptController(adapter);
            
            return controller;
        }
        

        /// <summary>
        /// The base initialization runs first so Action is available. Bluetooth controls start
        /// hidden and are revealed only if ConfigurePrinting picks the Bluetooth strategy.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            SetGoBackBehavior();
            Adapter.OnPrinted = OnPrinted;
            Adapter.ShowBluetoothPrintingControls = false;
            await ConfigurePrinting();
        }

        /// <summary>
        /// The counter is requested only when some strategy applies. If retrieval fails, neither
        /// HTML nor Bluetooth printing is configured, so the screen offers no printing.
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
            // This only sets the message and never clears it. Example: PrintedDate is set and
            // AllowBackNavigationAfterSignatureOrReceiptPrint is false, so going back reports
            // UnableToGoBackAfterPrinting.
            if (Action.PrintedDate.HasValue && !deviceConfig.AllowBackNavigationAfterSignatureOrReceiptPrint)
            {
                Adapter.GoBackErrorMessage = LocalizableStrings.UnableToGoBackAfterPrinting;
            }
        }
        
        /// <summary>
        /// Reached through the adapter's OnPrinted hook and after a successful Bluetooth print. It
        /// re-runs the go-back check so navigation locks immediately, then saves crash recovery.
        /// </summary>
        private void OnPrinted()
        {
            Action.PrintedDate = DateTime.Now;
            SetGoBackBehavior();
            SaveCrashRecovery();
        }


        /// <summary>
        /// Trace: with no print capability the result is None. An HTML-capable action with a
        /// template gives Html even when thermal printing is disabled. Otherwise thermal printing
        /// being enabled gives Bluetooth, and anything else gives None.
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

        /// <summary>
        /// A null or empty document returns before any adapter property is set, so no web view or
        /// print label appears.
        /// </summary>
        private void ConfigureHtmlPrinting()
        {
            var htmlDocument = (Action as IActionSupportsHtmlAndThermalPrinting)?.GetHtmlDocument();


            if (htmlDocument.IsNullOrEmpty()) return;

            // The handler is assigned before HtmlReceipt, and the web view is shown only once the
            // template reports it has loaded.
            Adapter.OnHtmlTemplateLoaded = () =>
            {
                Adapter.ShowWebViewPrinting = true;
                logger.Verbose($"Delivery Receipt loaded in WebView");
            };


            Adapter.HtmlReceipt = htmlDocument;

            Adapter.PrintHtmlTemplateLabel = LocalizableStrings.PrintReceiptButton;
        }

        /// <summary>
        /// SetPodDeliveryCounter yields a pair: Item1 is success and Item2 is the message shown on
        /// failure.
        /// </summary>
        private async Task<bool> IncrementRequiredDeliveryCounter(Order order)
        {
            var result = await Adapter.ShowProgressIndicatorFor(async () =>
            {
                return await order.SetPodDeliveryCounter();
            },
            message: LocalizableStrings.RetrievingNextDeliveryCounterMessage);

            if (!result.Item1)
            {
                await Adapter.ShowErrorMessageAsync(result.Item2);
                return false;
            }

            return true;
        }


        private void ConfigureBluetoothPrinting()
        {

            Adapter.ShowBluetoothPrintingControls = true;
            // This is a snapshot of CanPrint. IsPrintingAllowed re-evaluates it each time it is
            // called.
            Adapter.IsPrintButtonEnabled = CanPrint;
            Adapter.IsPrintingAllowed = () => CanPrint;

            Adapter.PrintDeliveryReceipt = PrintDeliveryReceipt;
              
            Adapter.Instructions = GetInstructions();
            // The chooser starts on the stored receipt printer preference.
            choosePrinterController = new ChooseReceiptPrinterComponentController(Adapter.ChoosePrinterComponent, Adapter)
            {
                OnPrinterSelected = OnReceiptPrinterSelected,
                SelectedPrinter = preferencesManager.ReceiptPrinter
            };
        }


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
        /// All four conditions must hold. A null provider or null preferences manager counts as
        /// false.
        /// </summary>
        private bool CanPrint => Action is { IsThermalReceiptPrintingEnabled: true } &&
                                 (bluetoothProvider?.IsBluetoothEnabled ?? false) &&
                                 !SignLater &&
                                 preferencesManager?.ReceiptPrinter != null;

        private bool SignLater => (Action as ICollectSignatureAction)?.SignLater ?? false;


        /// <summary>
        /// Sign-later wins over the Bluetooth message. The result is empty when Bluetooth is on,
        /// even if no printer is chosen.
        /// </summary>
        private string GetInstructions() => SignLater ? LocalizableStrings.SignLaterPrinterInstructions :
                                !bluetoothProvider.IsBluetoothEnabled ? LocalizableStrings.EnableBluetoothToPrintReceiptMessage :
                                string.Empty;


        /// <summary>
        /// Everything runs under one progress indicator. Bluetooth off shows an error, and a denied
        /// permission check stops silently. The job factory is passed as a method group so the
        /// service builds jobs itself. Only success calls OnPrinted.
        /// </summary>
        private async Task PrintDeliveryReceipt()
        {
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

        /// <summary>
        /// Preview is offered only on Android with thermal printing enabled.
        /// </summary>
        public bool CanPreviewZpl => DeviceInfo.Platform == DevicePlatform.Android && Action.IsThermalReceiptPrintingEnabled;

        public string ZplPreviewInstructions
        {
            get
            {
                // When no printer is chosen, the null-conditional gives null, which is not Zebra,
                // so instructions are returned.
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
        /// Jobs are always generated for Zebra, whatever printer is selected. Only the first is
        /// previewed, and the result is null if there are none.
        /// </summary>
        public PrintJob GetZplPreviewData()
        {
            var printJobs = Action.GetThermalPrinterReceiptPrintJobs(PrinterLanguage.Zebra);

            return printJobs.FirstOrDefault();
        }
    }
}
