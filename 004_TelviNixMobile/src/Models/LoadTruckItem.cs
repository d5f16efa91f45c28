/*
 * Turns sorted trip entries into display rows for loading a truck: a tagged asset becomes one row
 * keyed by its id, while quantity entries become rows with the product name and a quantity label.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Models
{
    public class LoadTruckItem
    {
        public int AssetId { get; private set; }
        public string DisplayName { get; private set; }
        public string DisplayDetails { get; private set; }
        
        
        /// <summary>
        /// AssetId comes from the asset's TId; the tag becomes the main text and the product code
        /// name the detail.
        /// </summary>
        public static LoadTruckItem MapFrom(SortedTripAsset tripAsset)
        {
            return new LoadTruckItem
            {
                AssetId = tripAsset.TId,
                DisplayName = tripAsset.Tag,
                DisplayDetails = tripAsset.ProductCodeName
            };
        }

        public static LoadTruckItem MapFrom(SortedTripItemWithQuantity itemWithQuantity)
        {
            // No AssetId is set here, so quantity rows keep the default of 0.
            var loadItem = new LoadTruckItem();
            loadItem.DisplayName = itemWithQuantity.ProductCodeName;
            loadItem.DisplayDetails = "{0} {1}".FormatUsing(LocalizableStrings.LabelQuantity, itemWithQuantity.Quantity);
            return loadItem;
        }
        
        public static LoadTruckItem MapFrom(SortedTripHardGoodItemWithQuantity itemWithQuantity)
        {
            var loadItem = new LoadTruckItem();
            loadItem.DisplayName = itemWithQuantity.ProductCodeName;
            loadItem.DisplayDetails = "{0} {1}".FormatUsing(LocalizableStrings.LabelQuantity, itemWithQuantity.Quantity);
            return loadItem;
        }
    }
}
