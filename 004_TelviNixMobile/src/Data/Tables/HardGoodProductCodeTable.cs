/*
 * Row mapping for HardGoodProductCodes: a named product code with a general lot-number-required
 * flag. Separate flags cover pick, load, unload and maintenance work orders.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("HardGoodProductCodes")]
    public class HardGoodProductCodeTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsLotNumberRequired { get; set; }
        public bool IsLotNumberRequiredDuringPick { get; set; }
        public bool IsLotNumberRequiredDuringLoad { get; set; }
        public bool IsLotNumberRequiredDuringUnload { get; set; }
        public bool IsLotNumberRequiredDuringMaintenanceWorkOrder { get; set; }
    }
}
