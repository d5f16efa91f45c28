/*
 * Empties optional sections of a TemplateDocument that a delivery does not need by replacing each
 * section's tag list with a new empty list. The dangerous-goods and bulk-delivery sections are
 * checked for any BaseDeliveryAction. The cash-order, pricing and payments sections are checked
 * only when the action is a DeliveryAction. The same document object is changed and returned.
 */
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery
{
    public class ConditionalTagProcessor
    {
        /// <summary>
        /// Both repositories are used only by ContainsDangerousGoods, to go from a product code to
        /// asset families and then to their custom info.
        /// </summary>
        private IAssetFamilyRepository assetFamilyRepository;
        private ICustomInfoRepository customInfoRepository;
        
        public ConditionalTagProcessor(IAssetFamilyRepository assetFamilyRepository, ICustomInfoRepository customInfoRepository)
        {
            this.assetFamilyRepository = assetFamilyRepository;
            this.customInfoRepository = customInfoRepository;
        }

        public TemplateDocument ProcessConditionalTags(TemplateDocument templateDocument, BaseDeliveryAction baseDeliveryAction)
        {
            // The && short-circuits, so the repository lookups in ContainsDangerousGoods run only
            // when the template actually has a dangerous-goods section.
            if (templateDocument.DangerousGoodsDeclaration.Any() && ! ContainsDangerousGoods(baseDeliveryAction))
            {
                templateDocument.DangerousGoodsDeclaration = new System.Collections.Generic.List<TemplateTag>();
            }

            if (baseDeliveryAction.HasNoBulkDeliveries)
            {
                templateDocument.BulkDeliveriesHeader = new System.Collections.Generic.List<TemplateTag>();
                templateDocument.BulkDeliveries = new System.Collections.Generic.List<TemplateTag>();
            }

            if (baseDeliveryAction is DeliveryAction deliveryAction)
            {
                // Comparing with != true treats a null Order the same as a false flag, so the
                // cash-order section is also emptied when there is no order.
                if (deliveryAction.Order?.IsCashOrder != true)
                {
                    templateDocument.CashOrder = new System.Collections.Generic.List<TemplateTag>();
                }

                // Same null rule as above: without an Order the pricing section is emptied.
                if (deliveryAction.Order?.IsPricingRequired != true)
                {
                    templateDocument.PricingRequired = new System.Collections.Generic.List<TemplateTag>();
                }

                if (deliveryAction.Payments.None())
                {
                    templateDocument.Payments = new System.Collections.Generic.List<TemplateTag>();
                }
            }

            return templateDocument;
        }

        /// <summary>
        /// Takes shipped assets that have a product code, looks up their asset families, drops
        /// repeated families via Distinct, then fetches each family's custom info of the
        /// dangerous-goods type. Any stops at the first entry whose BooleanValue is true; a null
        /// value counts as false. For example, one shipped asset whose family has that custom info
        /// set to true returns true, while an entry left null is ignored.
        /// </summary>
        private bool ContainsDangerousGoods(IAction deliveryAction)
        {
            return deliveryAction.AllAssets
                .Where(a => a.IsShip && a.ProductCode != null)
                .SelectMany(a => this.assetFamilyRepository.GetByProductCode(a.ProductCode))
                .Distinct()
                .SelectMany(af => this.customInfoRepository.GetByItemIdAndTypeId(af.Id, CustomInfo.KnownTypes.RequiresDangerousGoodsDeclaration))
                .Any(ci => ci.BooleanValue.HasValue && ci.BooleanValue.Value);
        }
    }
}
