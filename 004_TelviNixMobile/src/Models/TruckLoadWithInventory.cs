/*
 * Converts latest truck load query results from the REST interface into mobile load objects, each
 * with its header fields plus separate product code and hard good line lists. The public list
 * method maps each result in order through the private single-result mapper. That mapper copies
 * values field by field into freshly built nested item types.
 */
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Represents a trucks existing load, with inventory items.
    /// </summary>
    public class TruckLoadWithInventory
    {
        /// <summary>
        /// The lists start empty so the mapper can add items without creating them first.
        /// </summary>
        public TruckLoadWithInventory()
        {
            ProductCodeLineItems = new List<TruckLoadWithInventoryProductCodeItem>();
            HardGoodItems = new List<TruckLoadWithInventoryHardGoodItem>();
        }

        public int TId { get; set; }
        public DateTime EffectiveDate { get; set; }
        public string TripNumber { get; set; }
        public LocationReference Location { get; set; }
        public TruckReference Truck { get; set; }
        public UserDetails CreatedByUser { get; set; }
        public bool AmendedLineItem { get; set; }
        public List<TruckLoadWithInventoryProductCodeItem> ProductCodeLineItems { get; set; }
        public List<TruckLoadWithInventoryHardGoodItem> HardGoodItems { get; set; }

        /// <summary>
        /// Only the creator's AccountingUserId is carried over; when the result has no
        /// CreatedByUser, a UserDetails is still created, with a null id. Both line lists on the
        /// result must be non-null, because foreach over null throws a NullReferenceException.
        /// </summary>
        private static TruckLoadWithInventory FromLatestTruckLoadRecordQueryResult(LatestTruckLoadRecordResult result)
        {
            var mobileTruckLoad = new TruckLoadWithInventory
            {
                TId = result.TId,
                EffectiveDate = result.EffectiveDate,
                TripNumber = result.TripNumber,
                AmendedLineItem = result.AmendedLineItem,
                Location = result.Location,
                Truck = result.Truck,
                CreatedByUser = new UserDetails()
                {
                    AccountingUserId = result.CreatedByUser?.AccountingUserId
                }
            };
            foreach (LatestLoadedProductCodeLineItem productCodeLineItem in result.ProductCodeLineItems)
            {
                mobileTruckLoad.ProductCodeLineItems.Add(new TruckLoadWithInventoryProductCodeItem()
                {
                    ProductCode = productCodeLineItem.ProductCode,
                    LotNumber = productCodeLineItem.LotNumber,
                    Quantity = productCodeLineItem.Quantity,
                    CrossRef = productCodeLineItem.CrossRef,
                    TrackNum = productCodeLineItem.TrackNum,
                    IsFullReturn = productCodeLineItem.IsFullReturn
                });
            }
            // Hard good lines take only the product code, quantity and lot; they carry no tag or
            // full-return fields.
            foreach (LatestLoadedHardGoodItem latestLoadedHardGoodItem in result.HardGoodItems)
            {
                mobileTruckLoad.HardGoodItems.Add(new TruckLoadWithInventoryHardGoodItem()
                {
                    ProductCode = latestLoadedHardGoodItem.ProductCode,
                    Quantity = latestLoadedHardGoodItem.Quantity,
                    LotNumber = latestLoadedHardGoodItem.LotNumber
                });
            }
            return mobileTruckLoad;
        }

        public static List<TruckLoadWithInventory> FromLatestTruckLoadRecordQueryResults(List<LatestTruckLoadRecordResult> result)
        {
            // Produces one load per result, in the same order; an empty input gives an empty list
            // and a null input throws.
            return result.Select(FromLatestTruckLoadRecordQueryResult).ToList();
        }

        /// <summary>
        /// A nested type distinct from the namespace-level UserDetails; inside this class, the name
        /// refers to this one.
        /// </summary>
        public class UserDetails
        {
            public string AccountingUserId { get; set; }
        }

        public class TruckLoadWithInventoryProductCodeItem
        {
            public ProductCodeReference ProductCode { get; set; }
            public string LotNumber { get; set; }
            /// <summary>
            /// Product code line quantities are whole numbers, while hard good quantities are
            /// decimal.
            /// </summary>
            public int Quantity { get; set; }
            public string CrossRef { get; set; }
            public string TrackNum { get; set; }
            public bool IsFullReturn { get; set; }
        }

        public class TruckLoadWithInventoryHardGoodItem
        {
            public HardGoodProductCodeReference ProductCode { get; set; }
            public decimal Quantity { get; set; }
            public string LotNumber { get; set; }
        }
    }
}
