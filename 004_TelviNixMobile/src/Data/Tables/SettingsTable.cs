/*
 * Key-value settings rows, with the string key as the primary key.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("Settings")]
    public class SettingsTable
    {
        [PrimaryKey]
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
