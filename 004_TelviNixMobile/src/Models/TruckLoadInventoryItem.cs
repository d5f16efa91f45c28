/*
 * Holds one truck load record in the mobile app's own form: header fields, the creating user, and
 * two line-item lists, one for product codes and one for hard goods. The public static method
 * converts a list of query results into these objects one for one, in input order. It passes each
 * result to the private single-item mapper, which copies the header values and rebuilds both line
 * lists entry by entry.
 */
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.Mobile.Models
{
    public class TruckLoadInventoryItem
    {
        public class UserDetails
        {
            public string AccountingUserId { get; set; }
        }

        public class TruckLoadInventoryProductCodeItem
        {
            public ProductCodeReference ProductCode { get; set; }
            public string LotNumber { get; set; }
            public int Quantity { get; set; }
            public string CrossRef { get; set; }
            public string TrackNum { get; set; }
            public bool IsFullReturn { get; set; }
        }

        public class TruckLoadInventoryHardGoodItem
        {
            public HardGoodProductCodeReference ProductCode { get; set; }
            public decimal Quantity { get; set; }
            public string LotNumber { get; set; }
        }

        public TruckLoadInventoryItem()
        {
            // Both lists start empty, so the mapper can Add to them directly without null checks.
            ProductCodeLineItems = new List<TruckLoadInventoryProductCodeItem>();
            HardGoodItems = new List<TruckLoadInventoryHardGoodItem>();
        }

        public int TId { get; set; }
        public DateTime EffectiveDate { get; set; }
        public string TripNumber { get; set; }
        public LocationReference Location { get; set; }
        public TruckReference Truck { get; set; }
        public UserDetails CreatedByUser { get; set; }
        public List<TruckLoadInventoryProductCodeItem> ProductCodeLineItems { get; set; }
        public List<TruckLoadInventoryHardGoodItem> HardGoodItems { get; set; }

        /// <summary>
        /// CreatedByUser is always set to a new UserDetails, and its AccountingUserId is null when
        /// the result has no creating user. Both line collections on the result must be non-null,
        /// because foreach over null throws.
        /// </summary>
        private static TruckLoadInventoryItem FromLatestTruckLoadRecordQueryResult(LatestTruckLoadRecordResult result)
        {
            var truckLoad = new TruckLoadInventoryItem
            {
                TId = result.TId,
                EffectiveDate = result.EffectiveDate,
                TripNumber = result.TripNumber,
                Location = result.Location,
                Truck = result.Truck,
                CreatedByUser = new UserDetails
                {
                    AccountingUserId = result.CreatedByUser?.AccountingUserId,
                }
            };

            foreach(var lineItem in result.ProductCodeLineItems)
            {
                truckLoad.ProductCodeLineItems.Add(new TruckLoadInventoryProductCodeItem
                {
                    ProductCode = lineItem.ProductCode,
                    LotNumber = lineItem.LotNumber,
                    Quantity = lineItem.Quantity,
                    CrossRef = lineItem.CrossRef,
                    TrackNum = lineItem.TrackNum,
                    IsFullReturn = lineItem.IsFullReturn,
                });
            }

            foreach(var lineItem in result.HardGoodItems)
            {
                truckLoad.HardGoodItems.Add(new TruckLoadInventoryHardGoodItem
                {
                    ProductCode = lineItem.ProductCode,
                    Quantity = lineItem.Quantity,
                    LotNumber = lineItem.LotNumber,
                });
            }

            return truckLoad;
        }

        public static List<TruckLoadInventoryItem> FromLatestTruckLoadRecordQueryResults(List<LatestTruckLoadRecordResult> result)
        {
            // An empty input list gives an empty output list, and Select throws on a null list.
            return result.Select(FromLatestTruckLoadRecordQueryResult).ToList();
        }
    }
}
