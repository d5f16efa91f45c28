/*
 * Drives product searches. The constructor builds a product data source from the given filters and
 * current action. The class turns listed products, or scanned product codes with an optional lot
 * number, into SearchItems. ScanItemType reads the current action and the device configuration to
 * decide whether a scan must carry a product code plus lot. Scanned codes and listed products
 * share one conversion path, and a lot is attached by swapping the item's RawObject for a product
 * and lot pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.Search
{
    public sealed class ProductSearchController : SearchController<Product>
    {
        private readonly int? currentActionId;
        private readonly DeviceConfig deviceConfig;

        public ProductSearchController(ProductSearchTypes productCodeSearchType,
            int? emptyProductCodeId,
            int? assetFamilyId,
            int? assetFamilyCollectionId,
            int? currentActionId,
            IEnumerable<int> limitToProductCodeIds,
            IEnumerable<ISelectableItem> defaultResults)
        {
            this.currentActionId = currentActionId;
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            DataSource = new ProductSearchDataSource(productCodeSearchType, emptyProductCodeId, assetFamilyId, assetFamilyCollectionId, limitToProductCodeIds, currentActionId);
            // Cast is lazy, so every default result must be a Product; otherwise an
            // InvalidCastException surfaces only when DefaultItems is enumerated, as in the base
            // Search when the filter is empty.
            DefaultItems = (defaultResults == null) ? null : defaultResults.Cast<Product>();
        }

        /// <summary>
        /// Each key is spelled as a constructor parameter of this class and maps one SearchOptions
        /// value to it, so keep keys and parameter names aligned when renaming either.
        /// </summary>
        public static IDictionary<string, object> CreateConstructorArgumentsDictionary(SearchOptions searchOptions)
        {
            return new Dictionary<string, object>
            {
                { "productCodeSearchType", searchOptions.ProductSearchTypes },
                { "emptyProductCodeId", searchOptions.EmptyProductCodeIdFilter },
                { "assetFamilyId", searchOptions.AssetFamilyIdFilter },
                { "assetFamilyCollectionId", searchOptions.AssetFamilyCollectionIdFilter },
                { "limitToProductCodeIds", searchOptions.LimitToIds },
                { "currentActionId", searchOptions.CurrentActionId },
                { "defaultResults", searchOptions.DefaultResults }
            };
        }

        public override string ScanViewTitle => LocalizableStrings.ViewTitleScanProductCode;

        public override ScanItemType ScanItemType
        {
            get
            {
                // The maintenance work order action asks for a product code plus lot only when compound scanning during
                // maintenance is enabled and a lot pattern is set; otherwise it falls through to
                // the other checks.
                if (currentActionId == (int)ActionType.MaintenanceWorkOrder && deviceConfig.EnableHardGoodCompoundScanningDuringMaintenance && !String.IsNullOrEmpty(deviceConfig.CompoundProductCodeLotPatternForMaintenance))
                {
                    return ScanItemType.ProductCodeWithLotCompound;
                }
                else if (currentActionId.In(6, 84, 55, 121, 56))
                {
                    return ScanItemType.ProductCodeWithLotCompound;
                }

                return ScanItemType.ProductCode;
            }
        }

        public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results)
        {
            return results.Cast<Product>().Select(ConvertToSearchItem).ToList();
        }

        public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
        {
            // The lot is the value of the first compound part typed LotNumber, and it stays null
            // when the scan has no compound result or no such part.
            var lot = scannedItem.CompoundResult?.FirstOrDefault(cr => cr.Type == ScanItemType.LotNumber)?.Value;
            SearchItem searchItem;
            switch (scannedItem.Item)
            {
                case ProductCode productCode:
                    // Given a lot, the tuple overload wraps the same conversion and replaces
                    // RawObject with the (Product, Lot) pair, so consumers of RawObject must
                    // handle both shapes.
                    searchItem = lot.HasValue() ? ConvertToSearchItem((new Product(productCode), lot)) : ConvertToSearchItem(new Product(productCode));
                    break;
                case HardGoodProductCode productCode:
                    searchItem = lot.HasValue() ? ConvertToSearchItem((new Product(productCode), lot)) : ConvertToSearchItem(new Product(productCode));
                    break;
                case ServiceProductCode productCode:
                    // Service product codes ignore any scanned lot.
                    searchItem = ConvertToSearchItem(new Product(productCode));
                    break;
                default:
                    // Any other scanned item type yields no search item.
                    searchItem = null;
                    break;
            }

            return searchItem;
        }

        private SearchItem ConvertToSearchItem((Product Product, string Lot) productWithLot)
        {
            // This can return null when ItemId is null, and null is then passed on.
            var searchItem = ConvertToSearchItem(productWithLot.Product);
            if (searchItem != null)
            {
                // Only RawObject changes, so display text and TId still come from the product.
                searchItem.RawObject = productWithLot;
            }
            return searchItem;
        }

        protected override SearchItem ConvertToSearchItem(Product product)
        {
            // TId below needs ItemId.Value, so a product without an item id cannot become a search
            // item.
            if (product == null || product.ItemId == null)
            {
                return null;
            }

            var searchItemSecondaryText = new List<string>();
            if (product.Description.HasValue())
            {
                searchItemSecondaryText.Add(product.Description);
            }

            // For category A, group B and type C the line reads "A : B : C"; only the category
            // name is checked, so group or type may show empty between the separators.
            if (product.ProductCode != null && product.ProductCode.AssetCategoryName.HasValue())
            {
                searchItemSecondaryText.Add($"{product.ProductCode.AssetCategoryName} : {product.ProductCode.AssetGroupName} : {product.ProductCode.AssetTypeName}");
            }


            return new SearchItem
            {
                DisplayText = product.DisplayName,
                SecondaryText = searchItemSecondaryText,
                TId = product.ItemId.Value,
                RawObject = product
            };
        }

        /// <summary>
        /// Any call throws NotSupportedException, and InvalidUnknownItemMessage is left to the
        /// base, which throws too.
        /// </summary>
        public override bool UnknownItemValidate(string value) => throw new NotSupportedException();
    }
}
