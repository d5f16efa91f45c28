/*
 * Maps the FormSets SQLite table, where each row is a named form set keyed by Id.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("FormSets")]
public class FormSetTable
{
    [PrimaryKey] public int Id { get; set; }

    public string Name { get; set; }
}
