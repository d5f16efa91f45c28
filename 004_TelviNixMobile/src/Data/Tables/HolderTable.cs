/*
 * Row mapping for Holders. It holds a holder string, name, parent id, leaf flag and receipt email
 * addresses, plus optional ship-to address and primary servicing location ids.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("Holders")]
    public class HolderTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string HolderStr { get; set; }
        public string HolderName { get; set; }
        public int ParentId { get; set; }
        public string ReceiptEmailAddress { get; set; }
        public string CustomerAuditReceiptEmailAddress { get; set; }
        public string MandatoryReceiptEmailAddress { get; set; }
        public bool IsLeaf { get; set; }
        public int? ShipToAddressId { get; set; }
        public int? PrimaryServicingLocationId { get; set; }
    }
}
