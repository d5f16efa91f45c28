/*
 * Classifies a scanned string as a lot number, a compound lot scan or a barcode, and routes it to
 * the matching handling. ProcessLotOrBarcodeScan checks the scan against both the asset-tag
 * validator and the lot validator. It then either reports that the scan cannot be classified,
 * passes a lot number to AddNotScannedFromLotNumber, or hands the barcode result to the isBarCode
 * callback. The helper keeps only the adapter and the UI callbacks given at construction, and it
 * resolves validators, services and device configuration from IoC on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.Services
{
    internal class LotNumberScanEntryControllerHelper
    {
        private readonly IAdapter adapter;
        private readonly Action unableToClassifyScanAsBarcodeOrLotNumberAction;
        private readonly Action<string, List<MenuOption>> showMenuAction;
        private readonly Action<string, string> postAddActionFunc;
        private readonly Func<string, string, string, string, Task<bool>> confirmAsyncFunc;
        private readonly Action<bool> notifyUser;
        /// <summary>
        /// Receives the asset-validation result, true or false, whenever the scan is not handled as
        /// a lot number.
        /// </summary>
        private readonly Func<bool, Task> isBarCode;

        public LotNumberScanEntryControllerHelper(IAdapter adapter, Action unableToClassifyScanAsBarcodeOrLotNumberAction,
            Action<string, List<MenuOption>> showMenuAction, Action<string, string> postAddActionFunc,
            Func<string, string, string, string, Task<bool>> confirmAsyncFunc, Action<bool> notifyUser,
            Func<bool, Task> isBarCode)
        {
            this.adapter = adapter;
            this.unableToClassifyScanAsBarcodeOrLotNumberAction = unableToClassifyScanAsBarcodeOrLotNumberAction;
            this.showMenuAction = showMenuAction;
            this.postAddActionFunc = postAddActionFunc;
            this.confirmAsyncFunc = confirmAsyncFunc;
            this.notifyUser = notifyUser;
            this.isBarCode = isBarCode;
        }

        public async Task ProcessLotOrBarcodeScan(string scan)
        {
            var assetValidator = IoC.Resolve<AssetEntryValidator>();
            var lotValidator = IoC.Resolve<LotNumberEntryValidator>();
            var deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

            // Wrapping the raw scan as a scanned asset tag lets the asset validator decide whether
            // it matches the barcode rules.
            bool isBarcodeResult = assetValidator.Validate(new TelviNix.Mobile.Models.AssetEntry
            {
                Tag = new TelviNix.Mobile.Models.Tag
                {
                    Value = scan,
                    EntryMethod = TelviNix.Mobile.Models.EntryMethod.Scanned
                }
            });

            var (isCompoundResult, scannedItem) = lotValidator.ProcessCompoundOrLotScan(scan);

            //if we aren't configured to scan either lots or barcodes then just return
            if ((!deviceConfig.LotNumberValidationPatterns.HasValue() &&
                !deviceConfig.TrackNumValidationPatterns.HasValue()) ||
                (isCompoundResult && isBarcodeResult))
            {
                // Also reached when the scan is valid both as a lot or compound scan and as a
                // barcode, since that result is ambiguous.
                unableToClassifyScanAsBarcodeOrLotNumberAction();
                return;
            }

            if (isCompoundResult)
            {
                if (scannedItem.CompoundResult.Any())
                {
                    // Each part is taken as the first entry of its type; a missing type gives
                    // null.
                    var productCode =
                        scannedItem.CompoundResult.FirstOrDefault(c => c.Type == ScanItemType.ProductCode)?.Value;
                    var hardGood =
                        scannedItem.CompoundResult.FirstOrDefault(c => c.Type == ScanItemType.HardGood)?.Value;
                    var lotNumber = scannedItem.CompoundResult
                        .FirstOrDefault(c => c.Type == ScanItemType.LotNumber)
                        ?.Value;

                    // The product code wins over the hard good. For example, parts HardGood "X"
                    // and LotNumber "L" with no product code call this with ("L", "X"). The lot
                    // number itself can be null if no LotNumber part exists.
                    await AddNotScannedFromLotNumber(lotNumber, productCode.HasValue() ? productCode : hardGood);
                }
                else if (scannedItem.Tag.Value.HasValue())
                {
                    // A plain lot scan has no product code, so the default empty string is passed.
                    var lotNumber = scannedItem.Tag.Value;
                    await AddNotScannedFromLotNumber(lotNumber);
                }
                else
                {
                    // The lot validator matched but produced neither parts nor a tag value, so the
                    // scan falls back to barcode handling.
                    await isBarCode(isBarcodeResult);
                }
            }
            else
            {
                await isBarCode(isBarcodeResult);
            }
        }

        public async Task AddNotScannedFromLotNumber(string lotNumber, string productCode = "")
        {
            var lotNumberScanEntryService = IoC.Resolve<LotNumberScanEntryService>();
            var navigationProvider = IoC.Resolve<INavigationProvider>();

            // The secondary workflow runs only if the service invokes this delegate. Its options
            // carry the lot number and product code into the ClassifyDeliveryNotScannedOrHardGood
            // workflow.
            await lotNumberScanEntryService.ProcessLotNumberScan(showMenuAction, postAddActionFunc, notifyUser,
                async () => await navigationProvider
                    .StartSecondaryWorkflow<TelviNix.Mobile.Models.OrderLineItem>(adapter,
                        SecondaryWorkflowType.ClassifyDeliveryNotScannedOrHardGood,
                        new DeliveryNotScannedOrHardGoodClassificationOptions
                        {
                            LotNumber = lotNumber,
                            ProductCodeName = productCode
                        }), confirmAsyncFunc, lotNumber, productCode);
        }
    }
}
