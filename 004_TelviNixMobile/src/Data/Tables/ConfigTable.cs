/*
 * Config rows, one per string primary key, each holding JSON text.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("Config")]
    public class ConfigTable
    {
        [PrimaryKey]
        public string Key { get; set; }
        public string Json { get; set; }
    }
}
