/*
 * Maps the MaterialCodes SQLite table, where each row is a named material code with its
 * description, keyed by Id.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("MaterialCodes")]
public class MaterialCodesTable
{
    [PrimaryKey] public int Id { get; set; }

    public string Name { get; set; }
    public string Description { get; set; }
}
