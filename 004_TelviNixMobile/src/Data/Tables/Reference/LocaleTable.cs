/*
 * Maps the Locales SQLite table, where each row holds a locale's name and description under an
 * integer Id.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("Locales")]
public class LocaleTable
{
    [PrimaryKey] public int Id { get; set; }

    public string Name { get; set; }
    public string Description { get; set; }
}
