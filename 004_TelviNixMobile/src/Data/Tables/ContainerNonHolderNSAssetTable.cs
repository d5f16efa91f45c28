/*
 * Row mapping for ContainerNonHolderNSAssets, recording an original quantity and a delivered
 * quantity per container id and product code id.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("ContainerNonHolderNSAssets")]
    public class ContainerNonHolderNSAssetTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int ContainerId { get; set; }
        public int ProductCodeId { get; set; }
        public int OriginalQuantity { get; set; }
        public int DeliveredQuantity { get; set; }
    }
}
