/*
 * Builds NewBulkTanks rows from a BulkTank model. The table attribute is fully qualified because
 * the SQLite namespace is not imported.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Tables
{
    [SQLite.Table("NewBulkTanks")]
    public class NewBulkTanksTable
    {
        public string TrackNum { get; set; }
        public string CrossRef { get; set; }
        public int MaxCapacity { get; set; }
        public string HolderStr { get; set; }
        public int? ProductCodeId { get; set; }
        public int? MaxCapacityUnitOfMeasure { get; set; }

        /// <summary>
        /// A null ProductCode or MaxCapacityUnitOfMeasure gives a null id, and a missing
        /// MaxCapacity becomes int.MaxValue. For example, a tank with MaxCapacity null is stored
        /// with 2147483647.
        /// </summary>
        public static NewBulkTanksTable From(BulkTank bulkTank)
        {
            return new NewBulkTanksTable
            {
                TrackNum = bulkTank.TrackNum,
                CrossRef = bulkTank.CrossRef,
                MaxCapacity = bulkTank.MaxCapacity ?? int.MaxValue,
                HolderStr = bulkTank.HolderStr,
                ProductCodeId = bulkTank.ProductCode?.Id,
                MaxCapacityUnitOfMeasure = bulkTank.MaxCapacityUnitOfMeasure?.Id
            };
        }
    }
}
