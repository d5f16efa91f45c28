/*
 * Describes a row of the CommonCarriers table, keyed by Id, which CommonCarrierRepository reads.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    [Table("CommonCarriers")]
    public class CommonCarrierTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string CarrierName { get; set; }
        public string ValidationPattern { get; set; }
        public string ValidationMessage { get; set; }
    }
}
