/*
 * Maps the Config SQLite table, which stores JSON text under a string Key.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("Config")]
public class ConfigTable
{
    [PrimaryKey] public string Key { get; set; }

    public string Json { get; set; }
}
