using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine;

public class ConditionalTagProcessor
{
    private readonly IAssetFamilyRepository _assetFamilyRepository;
    private readonly ICustomInfoRepository _customInfoRepository;

    public ConditionalTagProcessor(IAssetFamilyRepository assetFamilyRepository, ICustomInfoRepository customInfoRepository)
    {
        _assetFamilyRepository = assetFamilyRepository;
        _customInfoRepository = customInfoRepository;
    }

    /// <summary>
    /// Modifies the passed document in place and returns the same instance.
    /// </summary>
    public TemplateDocument ProcessConditionalTags(TemplateDocument templateDocument, BaseDeliveryAction baseDeliveryAction)
    {
        //if there aren't any dangerous goods and the dangerous goods tag exists, then don't print the dangerous goodness section on the receipt
        if (templateDocument.DangerousGoodsDeclaration.Any()
            && !ContainsDangerousGoods(baseDeliveryAction))
        {
            // The section is replaced with an empty list rather than removed, so later code can
            // still enumerate it.
            templateDocument.DangerousGoodsDeclaration = new List<TemplateTag>();
        }

        if (baseDeliveryAction.HasNoBulkDeliveries)
        {
            templateDocument.BulkDeliveriesHeader = new List<TemplateTag>();
            templateDocument.BulkDeliveries = new List<TemplateTag>();
        }

        // Cash, pricing and payment sections apply only to DeliveryAction; other action types keep
        // them as parsed.
        if (baseDeliveryAction is DeliveryAction deliveryAction)
        {
            //if it's not a cash order, get rid of the cash order tag
            if (deliveryAction.Order?.IsCashOrder != true)
            {
                templateDocument.CashOrder = new List<TemplateTag>();
            }

            //if it doesn't require pricing, get rid of the pricing required tag
            if (deliveryAction.Order?.IsPricingRequired != true)
            {
                templateDocument.PricingRequired = new List<TemplateTag>();
            }

            //if it doesn't require payment collection, get rid of the payment tag
            if (deliveryAction.Payments.None())
            {
                templateDocument.Payments = new List<TemplateTag>();
            }
        }

        return templateDocument;
    }

    /// <summary>
    /// True only when a shipped asset with a product code maps to an asset family whose custom info
    /// of type RequiresDangerousGoodsDeclaration holds true; a null flag counts as false.
    /// </summary>
    private bool ContainsDangerousGoods(IAction deliveryAction)
    {
        return deliveryAction.AllAssets
                             .Where(a => a.IsShip && a.ProductCode != null)
                             .SelectMany(a => _assetFamilyRepository.GetByProductCode(a.ProductCode))
                             .Distinct()
                             .SelectMany(af => _customInfoRepository.GetByItemIdAndTypeId(af.Id, CustomInfo.KnownTypes.RequiresDangerousGoodsDeclaration))
                             .Any(ci => ci.BooleanValue.HasValue && ci.BooleanValue.Value);
    }
}
