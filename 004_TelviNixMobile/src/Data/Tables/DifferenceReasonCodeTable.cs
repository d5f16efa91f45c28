/*
 * Row mapping for DifferenceReasonCodes, each entry being a code with a description and a type id.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("DifferenceReasonCodes")]
    public class DifferenceReasonCodeTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public int TypeId { get; set; }
    }
}
