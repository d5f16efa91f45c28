/*
 * Maps the FormFields SQLite table, where each row is one named field of a form with its
 * configuration kept as text.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("FormFields")]
public class FormFieldTable
{
    [PrimaryKey] public int Id { get; set; }

    public int FormId { get; set; }
    public string FieldName { get; set; }
    public string Configuration { get; set; }
}
