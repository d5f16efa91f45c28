/*
 * Builds the detail text for an entered item. A custom detail function wins when it returns
 * non-null. Otherwise the item's description is shown, unless product codes are hidden and the
 * description equals the item's product-code description.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    public class EnteredItemFormatter
    {
        /// <summary>
        /// Write-only inverse of HideProductCodes: setting it to true clears HideProductCodes.
        /// </summary>
        public bool ShowAssetProductCodes { set => HideProductCodes = !value; }
        public bool HideProductCodes { get; set; }

        public Func<IEnteredItem, string> CustomDetailFunc { get; set; }

        public Color? AdditionalDataColor { get; set; }

        public List<Func<IEnteredItem, string>> AdditionalDataFuncs { get; set; }

        public string GetDetail(IEnteredItem item) => CustomDetailFunc?.Invoke(item) ?? GetDefaultDetail(item);

        private string GetDefaultDetail(IEnteredItem item)
        {
            if (HideProductCodes && item is IHasEnteredItemProductCode hasProductCode && item.Description == hasProductCode.ItemProductCodeDescription)
            {
                return null;
            }

            return item.Description;
        }

        /// <summary>
        /// Each read returns a new instance with a single additional-data function showing volume
        /// or weight.
        /// </summary>
        public static EnteredItemFormatter Default => new EnteredItemFormatter
        {
            AdditionalDataFuncs = new List<Func<IEnteredItem, string>>
            {
                ShowVolumeOrWeight
            },
        };

        public static string ShowVolumeOrWeight(IEnteredItem enteredItem)
        {
            // Null for any item that is not an AssetEntry.
            return (enteredItem as AssetEntry)?.FormattedVolumeOrWeight;
        }
    }
}
