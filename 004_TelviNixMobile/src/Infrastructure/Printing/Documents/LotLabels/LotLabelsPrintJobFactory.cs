/*
 * Builds lot-label print jobs, each holding the populated label markup as UTF-8 bytes along with
 * the text. For a print-lot-labels action it first emits numbered lot labels for print quantities,
 * then for reprint quantities. Repeated asset-family and rack labels follow when requested and
 * their names are present. The lot template is the asset family's override if one exists,
 * otherwise the device default. A test job and the per-asset jobs for a fill record use the same
 * populate-and-encode path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.Documents.LotLabels;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.LotLabels
{
     public class LotLabelsPrintJobFactory
    {
        private readonly CustomInfoRepository customInfoRepository = IoC.Resolve<CustomInfoRepository>();
        /// <summary>
        /// Device config is captured once, when the factory is constructed.
        /// </summary>
        private readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        private readonly LabelTemplateDocumentPopulator templatePopulator = new LabelTemplateDocumentPopulator();

        public IEnumerable<PrintJob> CreateLotLabelPrintJobsFor(PrintLotLabelsAction action)
        {
            var printJobs = new List<PrintJob>();

            var assetFamily = action.SelectedLot.AssetFamily;
            var assetFamilyDescription = assetFamily?.Description;
            // The template is chosen once and shared by every lot label of the action.
            var lotLabelTemplate = GetLotLabelTemplate(assetFamily?.Id);

            // Print and reprint counts are numbered separately: 3 to print and 2 to reprint gives
            // labels 1–3 of 3 and then 1–2 of 2.
            foreach (var lotLabel in action.LotLabelQuantities.Where(l => l.PrintQuantity > 0))
            {
                printJobs.AddRange(GetPrintJobsFor(
                    lotLabelTemplate,
                    lotLabel.LabelData,
                    assetFamilyDescription,
                    lotLabel.PrintQuantity));
            }

            // Reprints come after the print jobs of every lot, not interleaved per lot.
            foreach (var lotLabel in action.LotLabelQuantities.Where(l => l.ReprintQuantity > 0))
            {
                printJobs.AddRange(GetPrintJobsFor(
                    lotLabelTemplate,
                    lotLabel.LabelData,
                    assetFamilyDescription,
                    lotLabel.ReprintQuantity));
            }

            var assetFamilyLabelQuantity = action.AssetFamilyLabelQuantity;
            if (assetFamilyLabelQuantity != null
                && assetFamilyLabelQuantity.PrintQuantity > 0
                && assetFamilyDescription.HasValue())
            {
                var assetFamilyLabel = CreateAssetFamilyLabelPrintJob(assetFamilyLabelQuantity.LabelData, assetFamilyDescription);
                // Enumerable.Repeat adds the same PrintJob instance PrintQuantity times, and its
                // counter values stay 0.
                printJobs.AddRange(Enumerable.Repeat(assetFamilyLabel, assetFamilyLabelQuantity.PrintQuantity));
            }

            var rackName = action.SelectedLot.Rack?.Name;
            var rackLabelQuantity = action.RackLabelQuantity;
            if (rackLabelQuantity != null
                && rackLabelQuantity.PrintQuantity > 0
                && rackName.HasValue())
            {
                var rackLabel = CreateRackLabelPrintJob(rackLabelQuantity.LabelData, rackName);
                printJobs.AddRange(Enumerable.Repeat(rackLabel, rackLabelQuantity.PrintQuantity));
            }

            return printJobs;
        }

        private LotLabelTemplate GetLotLabelTemplate(int? assetFamilyId)
        {
            // Without an asset family there is no override to look up.
            if (!assetFamilyId.HasValue)
            {
                return LotLabelTemplate.Create(deviceConfig.LotLabelZPL);
            }

            // Only the first override record is used. With no record, or a null value, the device
            // default applies.
            var customLabel =
                customInfoRepository.GetByItemIdAndTypeId(assetFamilyId.Value, CustomInfo.KnownTypes.LotLabelZplOverride)
                    .FirstOrDefault();

            return LotLabelTemplate.Create(customLabel?.Value ?? deviceConfig.LotLabelZPL);
        }

        private IEnumerable<PrintJob> GetPrintJobsFor(
            LotLabelTemplate lotLabelTemplate, LotLabelData lotLabelData, string assetFamilyDescription, int totalLabelCount)
        {
            var printJobs = new List<PrintJob>();
            // Counters are 1-based: for totalLabelCount 3 they run 1 of 3, 2 of 3, 3 of 3.
            var currentLabelCount = 1;
            for (var i = 0; i < totalLabelCount; i++)
            {
                printJobs.Add(CreateLotLabelPrintJob(lotLabelTemplate, lotLabelData, assetFamilyDescription, currentLabelCount, totalLabelCount));
                currentLabelCount++;
            }

            return printJobs;
        }

        private PrintJob CreateLotLabelPrintJob(LotLabelTemplate lotLabelTemplate,
            LotLabelData labelData,
            string assetFamilyDescription,
            int labelNumber,
            int totalLabelQuantity)
        {
            // New values are built for each label, so setting the counter on one label never
            // affects another.
            var labelValues = LotLabelValues.MapFrom(labelData);
            labelValues.AssetFamilyDescription = assetFamilyDescription;
            labelValues.LabelNumber = labelNumber;
            labelValues.TotalLabelQuantity = totalLabelQuantity;
            return CreatePrintJob(templatePopulator.PopulateLotLabelTemplate(lotLabelTemplate, labelValues));
        }

        private PrintJob CreateAssetFamilyLabelPrintJob(LotLabelData labelData, string assetFamilyDescription)
        {
            var labelValues = LotLabelValues.MapFrom(labelData);
            labelValues.AssetFamilyDescription = assetFamilyDescription;
            // Asset-family and rack labels always use their device templates, never the family
            // override.
            var lotLabelTemplate = LotLabelTemplate.Create(deviceConfig.AssetFamilyLabelZPL);
            return CreatePrintJob(templatePopulator.PopulateLotLabelTemplate(lotLabelTemplate, labelValues));
        }

        private PrintJob CreateRackLabelPrintJob(LotLabelData labelData, string rackName)
        {
            var labelValues = LotLabelValues.MapFrom(labelData);
            labelValues.RackName = rackName;
            var lotLabelTemplate = LotLabelTemplate.Create(deviceConfig.RackLabelZPL);
            return CreatePrintJob(templatePopulator.PopulateLotLabelTemplate(lotLabelTemplate, labelValues));
        }


        public PrintJob CreateTestPrintJob()
        {
            // Fixed sample values with no custom data, printed with the device default lot
            // template.
            var labelValues = new LotLabelValues
            {
                ProductDescription = LocalizableStrings.LotLabelTestPrintJobProductDescription,
                Volume = 999.99M,
                VolumeUnitOfMeasure = LocalizableStrings.LotLabelTestPrintJobUnitOfMeasure,
                ProductionDate = DateTime.Now,
                ExpirationDate = DateTime.Now,
                ProductCodeName = LocalizableStrings.LotLabelTestPrintJobProductName,
                LotNumber = LocalizableStrings.LotLabelTestPrintJobLotNumber,
                LocationStr = LocalizableStrings.LotLabelTestPrintJobLocation
            };

            var lotLabelTemplate = LotLabelTemplate.Create(deviceConfig.LotLabelZPL);
            return CreatePrintJob(templatePopulator.PopulateLotLabelTemplate(lotLabelTemplate, labelValues));
        }

        public IEnumerable<PrintJob> CreateLotLabelPrintJobsFor(LotLabelFillRecordDetails fill)
        {
            // One template serves the whole fill and is chosen from the fill's asset family.
            var lotLabelTemplate = GetLotLabelTemplate(fill.AssetFamilyId);

            var printJobs = new List<PrintJob>();
            foreach (var product in fill.Products)
            {
                // One label per asset, in the order the fill lists its products and their assets.
                printJobs.AddRange(product.Assets.Select(asset => CreatePrintJobFor(lotLabelTemplate, asset, product, fill)));
            }

            return printJobs;
        }

        private PrintJob CreatePrintJobFor(LotLabelTemplate lotLabelTemplate,
            LotLabelAssetDetails asset,
            LotLabelProductDetails product,
            LotLabelFillRecordDetails fill)
        {
            var labelValues = LotLabelValues.MapFrom(asset, product, fill);
            return CreatePrintJob(templatePopulator.PopulateLotLabelTemplate(lotLabelTemplate, labelValues));
        }

        private static PrintJob CreatePrintJob(string labelMarkup)
        {
            // The markup is encoded as UTF-8 bytes, and the text itself is kept alongside.
            return new PrintJob(Encoding.UTF8.GetBytes(labelMarkup), labelMarkup);
        }
    }
}
