/*
 * Holds the payment-notes and delivery-receipt print services for HTML and thermal output.
 * ThermalPaymentNotesService builds a document from the configured payment notes template. Its
 * base class then populates the document through PaymentNotesTemplateDocumentPopulator, which
 * resolves header, body and footer tags with PaymentNotesTagValueRetriever.
 * ThermalDeliveryReceiptService instead lets its factory pick the template from the action.
 * HtmlPaymentNotesService only supplies its template text from the device config, and
 * ThermalDeliveryReceiptTagValueRetriever only swaps in a thermal asset formatter.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.Templates;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery
{
    public class HtmlPaymentNotesService : BaseDeliveryHtmlDocumentService
    {
        readonly DeviceConfig deviceConfig;

        public HtmlPaymentNotesService(IDeviceConfigManager deviceConfigManager) : base(deviceConfigManager) { 
            // Keeps the config object current at construction; DocumentTemplate reads from it on
            // every access.
            deviceConfig = deviceConfigManager.Current;
        }

        protected override string DocumentTemplate => deviceConfig.HtmlPrintingPaymentNotesTemplate;
    }

    public class PaymentNotesTagValueRetriever : ITagValueRetriever<DeliveryAction>
    {
        readonly CommonTagValueSource<DeliveryAction> commonTagValueSource;

        public PaymentNotesTagValueRetriever(CommonTagValueSource<DeliveryAction> commonTagValueSource)
        {
            this.commonTagValueSource = commonTagValueSource;
        }

        public string GetTagValue(ITemplateTag templateTag, DeliveryAction action)
        {
            if (templateTag == null || action == null)
            {
                return string.Empty;
            }

            // CommonTagValueSource answers first; the switch handles only the tags it did not
            // resolve.
            if (commonTagValueSource.TryGetTagValue(templateTag, action, out var tagValue))
            {
                return tagValue;
            }

            switch (templateTag.TagType)
            {
                case Printing.Templates.Thermal.TemplateTagTypes.HolderStr:
                    // Prints the bare MId here, with no name or brackets; HolderName prints the
                    // name separately.
                    return action.Holder == null ? string.Empty : action.Holder.MId;
                case Printing.Templates.Thermal.TemplateTagTypes.HolderName:  
                    return action.Holder == null ? string.Empty : action.Holder.Name;
                case Printing.Templates.Thermal.TemplateTagTypes.Invoice:   
                    // A missing ControlStr prints as empty text rather than null.
                    return action.ControlStr ?? string.Empty;
                case Printing.Templates.Thermal.TemplateTagTypes.PaymentNotes:
                    // Unlike the cases above, this can return null when there is no order or no
                    // comments.
                    return action.Order?.PaymentCollectionComments;
                default:
                    return templateTag.TextToPrint; 
            }
        }

        /// <summary>
        /// Row-context lookups ignore both the action and the context and print the tag's literal
        /// text, so row-level tags get no data here.
        /// </summary>
        public string GetTagValue<T>(ITemplateTag templateTag, DeliveryAction action, T context)
        {
            return templateTag.TextToPrint;
        }
    }

    public class PaymentNotesTemplateDocumentPopulator : Templates.Thermal.BaseTemplateDocumentPopulator<DeliveryAction>
    {
        public PaymentNotesTemplateDocumentPopulator(PaymentNotesTagValueRetriever retriever) : base(retriever)
        {
        }

        public override void Populate(Templates.Thermal.TemplateDocument document, DeliveryAction action)
        {
            // Only header, body and footer are filled; any item sections in the template are left
            // untouched here.
            document.Header = GetPopulatedTags(document.Header, action);
            document.Body = GetPopulatedTags(document.Body, action);
            document.Footer = GetPopulatedTags(document.Footer, action);
        }
    }

    public class ThermalDeliveryReceiptService : Templates.Thermal.BaseThermalDocumentService<BaseDeliveryAction>
    {
        readonly DeviceConfig deviceConfig;
        private readonly DeliveryReceiptTemplateDocumentFactory templateDocumentFactory;

        public ThermalDeliveryReceiptService(IDeviceConfigManager deviceConfigManager,
            DeliveryReceiptTemplateDocumentFactory templateDocumentFactory,
            DeliveryReceiptTemplateDocumentPopulator populator) : base(populator)
        {
            this.templateDocumentFactory = templateDocumentFactory;
            deviceConfig = deviceConfigManager.Current;
        }

        protected override Templates.Thermal.TemplateDocument CreateTemplateDocument(BaseDeliveryAction action)
        {
            // The factory chooses the template from the action itself, whereas the other thermal
            // services here read a fixed template from the device config.
            return templateDocumentFactory.CreateTemplate(action);
        }
    }

    public class ThermalDeliveryReceiptTagValueRetriever : DeliveryReceiptTagValueRetriever
    {
        public ThermalDeliveryReceiptTagValueRetriever(IPreferencesManager preferencesManager,
            DeliveriesService deliveriesService,
            Data.Repositories.Reference.ILocationRepository locationRepository,
            Core.UnitOfMeasureConversion.IUnitOfMeasureConverterService unitOfMeasureConverterService,
            IEventTracker eventTracker,
            Data.Repositories.Reference.ICustomInfoRepository customInfoRepository,
            IDeviceConfigManager deviceConfigManager,
            CommonTagValueSource<BaseDeliveryAction> commonTagValueSource) : base(preferencesManager,
                deliveriesService,
                locationRepository,
                unitOfMeasureConverterService,
                eventTracker,
                customInfoRepository,
                deviceConfigManager,
                commonTagValueSource)
        {
        }

        /// <summary>
        /// Created once per retriever; this override is the only thing the class adds to its base.
        /// </summary>
        public override IAssetFormatter AssetFormatter { get; } = new Templates.Thermal.StandardAssetFormatter();
    }

    public class ThermalPaymentNotesService : Templates.Thermal.BaseThermalDocumentService<DeliveryAction>
    {
        readonly DeviceConfig deviceConfig;
        readonly Templates.Thermal.StandardTemplateDocumentFactory standardTemplateDocumentFactory;

        public ThermalPaymentNotesService(IDeviceConfigManager deviceConfigManager, Templates.Thermal.StandardTemplateDocumentFactory standardTemplateDocumentFactory, PaymentNotesTemplateDocumentPopulator populator): base(populator)
        {
            this.standardTemplateDocumentFactory = standardTemplateDocumentFactory;
            // The config is captured at construction, as in the other services in this file.
            this.deviceConfig = deviceConfigManager.Current;
        }

        protected override Templates.Thermal.TemplateDocument CreateTemplateDocument(DeliveryAction action)
        {
            // The action plays no part in choosing the template, so every payment notes document
            // starts from the same configured template.
            return standardTemplateDocumentFactory.CreateTemplateDocument(deviceConfig.PrintingPaymentNotesTemplate);
        }
    }
}
