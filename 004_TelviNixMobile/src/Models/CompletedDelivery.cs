/*
 * Keeps a snapshot of a finished delivery for later use. CreateFrom copies the order, holder,
 * counts, line items and asset lists from a DeliveryAction, adds the user id and server URL from
 * its state, and then renders receipts. Thermal receipts are stored per printer language, so
 * GetThermalReceiptPrintJobs can return them without going back to the action. Rendering runs
 * after the copy, so a failure there still returns a delivery with its data but with some or all
 * receipts missing.
 */
using Newtonsoft.Json;
using System.IO.Compression;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Models
{
    public class CompletedDelivery : IDeliverySummary, ICachable
    {
        public string StoredPath { get; set; }
        public int UserId { get; set; }
        public string BaseServerUrl { get; set; }
        public DateTime Finished { get; set; }
        public string ControlStr { get; set; }
        public string OrderNumber { get; set; }
        public List<OrderLineItem> OrderLineItems { get; set; } = new();
        public string OrderHolderName { get; set; }
        public string PurchaseOrder { get; set; }
        public string LocalEffectiveDate { get; set; }
        public Holder Holder { get; set; }
        public string ShipCountString { get; set; }
        public string ReturnCountString { get; set; }
        public bool IsPricingRequired { get; set; }
        public bool CanShip { get; set; }
        public DateTime? PrintedDate { get; set; }
        /// <summary>
        /// Reflects whether CreateFrom stored thermal receipt jobs in the dictionary.
        /// </summary>
        public bool HasReceipts => ThermalReceiptPrintJobs.HasItems();
        public Dictionary<PrinterLanguage, PrintJob[]> ThermalReceiptPrintJobs { get; set; } = new();
        public string HtmlReceipt { get; set; }
        public int? InventoryLocationTId { get; set; }

        public IEnumerable<AssetEntry> Assets { get; set; }
        public IEnumerable<NotScannedAssetEntry> NotScannedAssets { get; set; }
        public IEnumerable<HardGoodEntry> HardGoods { get; set; }
        public DateTime Effective { get; set; }

        /// <summary>
        /// Returns the stored jobs for the language, or an empty array rather than null when none
        /// were rendered for it, so callers can iterate without a check.
        /// </summary>
        public PrintJob[] GetThermalReceiptPrintJobs(PrinterLanguage language)
        {
            return ThermalReceiptPrintJobs.TryGetValue(language, out var printJobs)
                ? printJobs
                : Array.Empty<PrintJob>();
        }

        public static CompletedDelivery CreateFrom(DeviceConfig deviceConfig, DeliveryAction deliveryAction, int? inventoryLocationTId)
        {
            // State may be null, in which case the user id falls back to 0 and the server URL to
            // null.
            var cd = new CompletedDelivery
            {
                ControlStr = deliveryAction.ControlStr,
                OrderNumber = deliveryAction.OrderNumber,
                Holder = deliveryAction.Holder,
                OrderHolderName = deliveryAction.OrderHolderName,
                PurchaseOrder = deliveryAction.PurchaseOrder,
                LocalEffectiveDate = deliveryAction.LocalEffectiveDate,
                Effective = deliveryAction.Effective,
                ShipCountString = deliveryAction.ShipCountString,
                ReturnCountString = deliveryAction.ReturnCountString,
                IsPricingRequired = deliveryAction.IsPricingRequired,
                CanShip = deliveryAction.CanShip,
                PrintedDate = deliveryAction.PrintedDate,
                OrderLineItems = deliveryAction.OrderLineItems,
                HardGoods = deliveryAction.HardGoods,
                Assets = deliveryAction.Assets,
                NotScannedAssets = deliveryAction.NotScannedAssets,
                UserId = deliveryAction.State?.UserId ?? 0,
                BaseServerUrl = deliveryAction.State?.ServerConfig?.BaseUrl,
                Finished = deliveryAction.Finished,
                InventoryLocationTId = inventoryLocationTId,
            };

            // Receipts are rendered only after the copy so that a template or rendering error
            // caught below leaves the delivery data intact.
            try
            {
                // When the V3 template is set, jobs are built for both Toshiba and Zebra up front
                // so that either printer can be used later; Add cannot hit a duplicate key here
                // because the dictionary is new.
                if (deviceConfig.PrintingDeliveryReceiptTemplate_V3.HasValue())
                {
                    cd.ThermalReceiptPrintJobs.Add(
                        PrinterLanguage.Toshiba,
                        deliveryAction.GetThermalPrinterReceiptPrintJobs(PrinterLanguage.Toshiba));
                    cd.ThermalReceiptPrintJobs.Add(
                        PrinterLanguage.Zebra,
                        deliveryAction.GetThermalPrinterReceiptPrintJobs(PrinterLanguage.Zebra));
                }

                // The HTML receipt is rendered after the thermal ones, so if the thermal step
                // throws, this step is skipped as well.
                if (deviceConfig.HtmlPrintingDeliveryReceiptTemplate.HasValue())
                {
                    cd.HtmlReceipt = deliveryAction.GetHtmlDocument();
                }
            }
            catch (Exception ex)
            {
                // The exception is only reported and not rethrown; the caller gets the delivery
                // with whatever receipts were added before the failure.
                IoC.Resolve<Infrastructure.Interfaces.IEventTracker>().TrackException(ex);
            }

            return cd;
        }
    }
}
