/*
 * Row mapping for UnitOfMeasures, each with a code, a name, a type id and a default flag.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("UnitOfMeasures")]
    public class UnitOfMeasureTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Code { get; set; }
        public int TypeId { get; set; }
        public string Name { get; set; }
        public bool IsDefault { get; set; }
    }
}
