/*
 * Configures a product entry screen with quantities, entry mode, limits, removal prompts,
 * exclusions and search settings. NotScannedEntryModeExtensions turns an AssetEntryMode into ship
 * and return permission checks.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Infrastructure;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class ProductEntryOptions : IControllerOptions, ISelectProductOptions
    {
        public IEnumerable<IProductQuantity> ProductQuantities { get; set; }

        public AssetEntryMode EntryMode { get; set; }

        /// <summary>
        /// Defaults to 999999, the same ceiling QuantityOptions uses for MaxQuantity.
        /// </summary>
        public int MaxItemQuantity { get; set; } = 999999;

        public bool SupportRemoveProduct { get; set; }

        public string ViewTitle { get; set; }

        public string RemoveProductButtonTitle { get; set; }

        public string RemoveProductPrompt { get; set; }

        public Product Product { get; set; }

        public bool CollectOrderItemOwnerFlag { get; set; }

        public IEnumerable<int> ExcludedProductCodeIds { get; set; }

        public string ExcludedProductCodeErrorMessage { get; set; }

        public bool ExcludeFullyTrackedProductCodes { get; set; }

        /// <summary>
        /// Initialized for each instance from the current action's id. When AppData.CurrentAction
        /// is null, a null id is passed instead.
        /// </summary>
        public SearchOptions SearchOptions { get; set; }
            = SearchOptions.ActiveProductCodes(AppData.CurrentAction?.ActionId);
    }

    public static class NotScannedEntryModeExtensions
    {
        /// <summary>
        /// True only for ShipAndReturn, the one mode for which both CanShip and CanReturn return
        /// true.
        /// </summary>
        public static bool CanShipAndReturn(this AssetEntryMode mode)
        {
            return mode == AssetEntryMode.ShipAndReturn;
        }

        public static bool CannotReturn(this AssetEntryMode mode)
        {
            // An unset mode (the enum's default value) counts as unable to return, the same as
            // ShipOnly.
            return mode == default(AssetEntryMode) || mode == AssetEntryMode.ShipOnly;
        }

        public static bool CanShip(this AssetEntryMode mode)
        {
            return mode == AssetEntryMode.ShipAndReturn || mode == AssetEntryMode.ShipOnly;
        }

        public static bool CanReturn(this AssetEntryMode mode)
        {
            return mode == AssetEntryMode.ShipAndReturn || mode == AssetEntryMode.ReturnOnly;
        }
    }
}
