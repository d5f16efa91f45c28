using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure.Printing.Templates;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Resolvers;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery
{
    /// <summary>
    /// Supplies the items that the repeating sections of a delivery receipt print once each: line
    /// items, order charges, assets, asset groups and not-scanned totals.
    /// </summary>
    public class DeliveryReceiptTemplateTagContextRepository : ITemplateTagContextRepository
    {
        private static readonly List<TemplateTagTypes> enumerableTemplateTagTypes =
        [
            TemplateTagTypes.Items,
            TemplateTagTypes.AssetItems,
            TemplateTagTypes.HardGoodItems,
            TemplateTagTypes.ServiceItems,
            TemplateTagTypes.DeliveredAssetsByProductCode,
            TemplateTagTypes.ReturnedAssetsByProductCode,
            TemplateTagTypes.OrderCharges,
            TemplateTagTypes.DeliveredAssets,
            TemplateTagTypes.ReturnedAssets,
            TemplateTagTypes.DeliveredNotScannedAssets,
            TemplateTagTypes.ReturnedNotScannedAssets,
            TemplateTagTypes.NotScannedsByTypeSummary,
            TemplateTagTypes.DeliveredHardGoodsByProductCode,
            TemplateTagTypes.BulkDeliveries,
            TemplateTagTypes.Payments
        ];

        public List<TemplateTagTypes> EnumerableTemplateTagTypes => enumerableTemplateTagTypes;

        public enum LineItemTypes
        {
            All,
            AssetLineItems,
            HardGoodLineItems,
            ServiceLineItems
        }

        /// <summary>
        /// Not-scanned quantities of one asset type, split into delivered and returned.
        /// </summary>
        public class NotScannedByAssetTypeGroup
        {
            public AssetType AssetType { get; set; }
            public decimal DeliveredTotal { get; set; }
            public decimal ReturnedTotal { get; set; }
        }

        /// <summary>
        /// The order's line items other than charges, in order, of the given type and with ships,
        /// returns or either. Only a DeliveryAction has line items; any other action gives none.
        /// </summary>
        public static List<OrderLineItem> GetLineItems(BaseDeliveryAction action, LineItemTypes lineItemTypes = LineItemTypes.All, DeliveryDirection direction = DeliveryDirection.ShipAndReturn)
        {
            if (action is not DeliveryAction deliveryAction)
                return new List<OrderLineItem>();

            return deliveryAction.GetSelectedOrderLineItems()
                .Where(li => !li.IsOrderChargeLineItem)
                .Where(li => lineItemTypes switch
                {
                    LineItemTypes.AssetLineItems => li.IsAssetLineItem,
                    LineItemTypes.HardGoodLineItems => li.IsHardGoodsLineItem,
                    LineItemTypes.ServiceLineItems => li.IsServiceItemLineItem,
                    _ => true
                })
                .Where(li => direction switch
                {
                    DeliveryDirection.Ship => li.HasShips,
                    DeliveryDirection.Return => li.HasReturns,
                    _ => true
                })
                .ToList();
        }

        /// <summary>
        /// The charge lines of the order; only a DeliveryAction has them.
        /// </summary>
        public static List<OrderLineItem> GetOrderCharges(BaseDeliveryAction action)
        {
            if (action is not DeliveryAction deliveryAction)
                return new List<OrderLineItem>();

            return deliveryAction.GetSelectedOrderLineItems()
                .Where(li => li.IsOrderChargeLineItem)
                .ToList();
        }

        /// <summary>
        /// Scanned or not-scanned assets going the given way. When the receipt has a bulk
        /// deliveries section, bulk deliveries are left out here because that section prints them.
        /// </summary>
        public static List<AssetEntryBase> GetAssets(BaseDeliveryAction action, bool isShip, bool isScanned, bool hasBulkDeliveries)
        {
            IEnumerable<AssetEntryBase> assets = isScanned ? action.Assets : action.NotScannedAssets;

            return assets
                .Where(a => a.IsShip == isShip && !(hasBulkDeliveries && a.IsBulkDelivery))
                .ToList();
        }

        /// <summary>
        /// Scanned and not-scanned assets going the given way, grouped by product code and sorted
        /// by its name; a line item owner flag, when given, keeps only the assets under it.
        /// </summary>
        public static List<IGrouping<ProductCode, AssetEntryBase>> GetAssetsGroupedByProductCode(BaseDeliveryAction action, bool isShip, bool hasBulkDeliveries, int? lineItemOwnerFlagId = null)
        {
            return GetAssets(action, isShip, true, hasBulkDeliveries)
                .Concat(GetAssets(action, isShip, false, hasBulkDeliveries))
                .Where(a => !lineItemOwnerFlagId.HasValue || OrderItemOwnerFlagIdOf(a) == lineItemOwnerFlagId)
                .GroupBy(a => a.ProductCode)
                .OrderBy(g => g.Key?.Name)
                .ToList();
        }

        /// <summary>
        /// Scanned assets going the given way whose ownership matches, grouped by product code and
        /// sorted by its name.
        /// </summary>
        public static List<IGrouping<ProductCode, AssetEntryBase>> GetUniqueAssetsGroupedByProductCode(BaseDeliveryAction action, bool isShip, bool hasBulkDeliveries, AssetOwnership ownership)
        {
            var ownershipResolver = AssetOwnershipResolver.CreateFrom(IoC.Resolve<IDeviceConfigManager>().Current);

            return GetAssets(action, isShip, true, hasBulkDeliveries)
                .Where(a => ownershipResolver.AssetMatchesOwnership(a as AssetEntry, ownership))
                .GroupBy(a => a.ProductCode)
                .OrderBy(g => g.Key?.Name)
                .ToList();
        }

        /// <summary>
        /// Not-scanned quantities per asset type of their product code, sorted by type name.
        /// </summary>
        public static List<NotScannedByAssetTypeGroup> GetNsByAssetTypeGroup(BaseDeliveryAction action)
        {
            var assetTypeRepository = IoC.Resolve<AssetTypeRepository>();

            return action.NotScannedAssets
                .GroupBy(ns => ns.ProductCode.AssetTypeId)
                .Select(g => new NotScannedByAssetTypeGroup
                {
                    AssetType = assetTypeRepository.Get(g.Key),
                    DeliveredTotal = g.Where(ns => ns.IsShip).Sum(ns => ns.Quantity),
                    ReturnedTotal = g.Where(ns => ns.IsReturn).Sum(ns => ns.Quantity)
                })
                .OrderBy(g => g.AssetType?.Name)
                .ToList();
        }

        private static int? OrderItemOwnerFlagIdOf(AssetEntryBase asset)
        {
            return asset switch
            {
                AssetEntry assetEntry => assetEntry.OrderItemOwnerFlagId,
                NotScannedAssetEntry notScannedAssetEntry => notScannedAssetEntry.OrderItemOwnerFlag?.Id,
                _ => null
            };
        }
    }
}
