/*
 * Row mapping for Locales: an id, a name and a description.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("Locales")]
    public class LocaleTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
