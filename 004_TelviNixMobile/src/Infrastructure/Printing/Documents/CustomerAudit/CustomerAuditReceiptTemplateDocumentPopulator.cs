/*
 * Fills every section of a customer audit receipt template from one audit action. Header, body and
 * footer are resolved against the action alone. Each item section also receives a function that
 * yields its rows: grouped quantities of all assets, grouped quantities of not-scanned assets, or
 * the audit's assets sorted by product code id.
 */
using System.Linq;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.CustomerAudit
{
    public class CustomerAuditReceiptTemplateDocumentPopulator :
        BaseTemplateDocumentPopulator<CustomerAuditAction>
    {
        public CustomerAuditReceiptTemplateDocumentPopulator(CustomerAuditReceiptTagValueRetriever retriever) : base(retriever)
        {
        }

        public override void Populate(TemplateDocument document, CustomerAuditAction action)
        {
            document.Header = GetPopulatedTags(document.Header, action);
            document.Body = GetPopulatedTags(document.Body, action);
            document.Footer = GetPopulatedTags(document.Footer, action);

            document.Items = GetPopulatedTags(
                document.Items, 
                action,
                () => CustomerAuditReceiptTemplateTagContextRepository.GetAllAssetQuantities(action)
            );

            document.NotScannedAssetItems = GetPopulatedTags(
                document.NotScannedAssetItems,
                action,
                () => CustomerAuditReceiptTemplateTagContextRepository.GetNotScannedAssetQuantities(action)
            );

            // UniqueAssetItems and AssetItems get the same row list; assets without a product code
            // sort first because a null key orders before any value.
            document.UniqueAssetItems = GetPopulatedTags(
                document.UniqueAssetItems,
                action,
                () => action.Assets.OrderBy(a => a.ProductCode?.Id).ToList()
            );

            document.AssetItems = GetPopulatedTags(
                document.AssetItems,
                action, 
                () => action.Assets.OrderBy(a => a.ProductCode?.Id).ToList()
            );
        }
    }
}
