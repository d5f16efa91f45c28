/*
 * Row mapping for ProductCodesForContainers, holding only an id column.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("ProductCodesForContainers")]
    public class ProductCodeForContainerTable
    {
        [PrimaryKey]
        public int Id { get; set; }
    }
}
