/*
 * Wraps one order line item and its delivery options to give a delivery quantity entry screen its
 * quantity bounds, actual totals and display flags. Most values are read straight from the line
 * item or the options. The ship and return bounds combine scanned counts from the options with the
 * maxNsQuantity passed in. When a full product code is selected, the return bounds also take in
 * the other full and empty line items listed in the options. Every property is recomputed on each
 * read.
 */
using System.Linq;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class DeliveryEnterQuantityLineItem
    {
        private readonly DeliveryEnterQuantityOptions options;
        private readonly Mobile.Models.OrderLineItem lineItem;
        private readonly Mobile.Models.ProductCode selectedFullProductCode;
        private readonly int maxNsQuantity;
        private readonly bool allowDeliveryOfEmptyAssets;

        public DeliveryEnterQuantityLineItem(DeliveryEnterQuantityOptions options, int maxNsQuantity, bool allowDeliveryOfEmptyAssets, Mobile.Models.ProductCode selectedFullProductCode = null)
        {
            this.options = options;
			this.maxNsQuantity = maxNsQuantity;
			this.allowDeliveryOfEmptyAssets = allowDeliveryOfEmptyAssets;
            this.selectedFullProductCode = selectedFullProductCode;
            // The line item is cached here at construction, but several properties below read
            // options.LineItem instead, so the two can differ if options.LineItem is later
            // replaced.
            lineItem = options.LineItem;
        }

        public Mobile.Models.HardGoodProductCode HardGoodProductCode { get { return lineItem.HardGoodProductCode; } }

        public Mobile.Models.ProductCode LineItemProductCode { get { return lineItem.ProductCode; } }

        /// <summary>
        /// Falls back to the line item's own code when no full product code was passed to the
        /// constructor.
        /// </summary>
        public Mobile.Models.ProductCode ProductCodeToEdit
        {
            get
            {
                return selectedFullProductCode ?? LineItemProductCode;
            }
        }

        public bool IsAssetLineItem { get { return lineItem.IsAssetLineItem; } }

        public bool IsHardGoodsLineItem { get { return lineItem.IsHardGoodsLineItem; } }

        public bool IsForObsoleteAssetProductCode { get { return lineItem.IsForObsoleteAssetProductCode; } }

        public string DisplayName { get { return lineItem.DisplayName; } }

        public string Description { get { return lineItem.Description; } }

        public string BillingCode { get { return lineItem.BillingCode; } }

        public string Comments { get { return lineItem.Comments; } }

        public decimal OrderedShipQuantityTotal { get { return lineItem.OrderedQuantityTotal; } }

        public int OrderedReturnQuantity { get { return lineItem.OrderedReturnQuantity; } }

        /// <summary>
        /// Counts scanned returns that are not full, e.g. 5 scanned returns of which 2 are full
        /// gives 3.
        /// </summary>
        public int EmptyScannedReturnQuantity { get { return options.ScannedReturnQuantity - options.ScannedFullReturnQuantity; } }

        public int MinShipQuantity { get { return options.ScannedShipQuantity; } }

        /// <summary>
        /// The scanned ship count is the floor, and up to maxNsQuantity non-scanned units may be
        /// added on top, e.g. 4 scanned with maxNsQuantity 10 allows 4 to 14.
        /// </summary>
        public int MaxShipQuantity { get { return maxNsQuantity + options.ScannedShipQuantity; } }

        public System.Collections.Generic.List<Mobile.Models.LotNumberWithDecimalQuantity> LotNumberWithQuantity { get { return options.LotNumbersWithQuantity; } }

        public int MinReturnQuantity
        {
            get
            {
                return EmptyScannedReturnQuantity + RelatedProductCodeReturnQuantity + (options?.NonScannedFullReturnQuantity ?? 0);
            }
        }

        public int MaxReturnQuantity
        {
            get
            {
                // Looks for the full line item with the selected product code and the same owner
                // flag. When none matches, the scanned return count of these options is used
                // instead.
                var correspondingDetails = options.FullLineItemsForSelectedLineItem.FirstOrDefault(li => li.LineItem.ProductCode.Id == selectedFullProductCode?.Id && li.LineItem.OrderItemOwnerFlag?.Id == options.LineItem.OrderItemOwnerFlag?.Id);
                return maxNsQuantity + (correspondingDetails?.ScannedReturnQuantity ?? options.ScannedReturnQuantity);
            }
        }

        public int RelatedProductCodeReturnQuantity
        {
            get
            {
                if(selectedFullProductCode == null)
                {
                    return 0;
                }

                // Items carrying the selected full code are left out. Full items add only their
                // non-scanned returns that are not full, while empty items add all their
                // non-scanned returns. For example, a full item with 3 non-scanned returns of
                // which 1 is full, plus an empty item with 4, gives 2 + 4 = 6.
                var otherNewLineItemsOtherThanThisLineItem = options.FullLineItemsForSelectedLineItem.Where(olid => olid.LineItem.ProductCode.Id != selectedFullProductCode.Id);
                var otherOrderedLineItemsOtherThanThisLineItem = options.EmptyLineItemsForSelectedLineItem.Where(olid => olid.LineItem.ProductCode.Id != selectedFullProductCode.Id);
                return otherNewLineItemsOtherThanThisLineItem.Sum(olid => olid.NonScannedReturnQuantity - olid.NonScannedFullReturnQuantity) + otherOrderedLineItemsOtherThanThisLineItem.Sum(olid => olid.NonScannedReturnQuantity);
            }
        }

        public decimal ActualShipQuantity { get { return options.TotalShipQuantity; } }

        public int ActualReturnQuantity
        {
            get
            {
                // Non-asset line items always report zero returns.
                if (!options.LineItem.IsAssetLineItem)
                {
                    return 0;
                }
                return ActualAssetLineItemReturnQuantity;
            }
        }

        private int ActualAssetLineItemReturnQuantity
        {
            get
            {
                // For an empty product code, full returns are subtracted so that only empty
                // returns count, e.g. 6 total with 2 full gives 4.
                if (options.LineItem.ProductCode.IsEmpty)
                {
                    return options.TotalReturnQuantity - options.TotalFullReturnQuantity;
                }
                else
                {
                    return options.TotalReturnQuantity;
                }
            }

        }

        /// <summary>
        /// A line item counts as new only when nothing was ordered and nothing has been entered, in
        /// either direction.
        /// </summary>
        public bool IsNewLineItem { get { return OrderedShipQuantityTotal == decimal.Zero && OrderedReturnQuantity == 0 && ActualShipQuantity == decimal.Zero && ActualReturnQuantity == 0; } }

        public bool ShouldShowDeliverQuantity
        {
            get
            {
                // The order of checks matters. An obsolete asset code hides the quantity even on a
                // branch transfer, and asset items otherwise show it only when full or when
                // delivery of empty assets is allowed.
                if (lineItem.IsForObsoleteAssetProductCode)
                {
                    return false;
                }

                if (options.IsBranchTransfer)
                {
                    return true;
                }


                if (!lineItem.IsAssetLineItem)
                {
                    return true;
                }


                return lineItem.ProductCode.IsFull || allowDeliveryOfEmptyAssets;
            }
        }

        public bool ShouldShowReturnQuantity
        {
            get
            {
                // Branch transfers never show a return quantity; otherwise only asset items do.
                if (options.IsBranchTransfer)
                {
                    return false;
                }

                return lineItem.IsAssetLineItem;
            }
        }
    }
}
