/*
 * Key-value term rows. The string key is the primary key, so each key holds one value.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("TermLookup")]
    public class TermLookupTable
    {
        [PrimaryKey]
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
