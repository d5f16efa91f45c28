/*
 * Maps the FormSetSequence SQLite table, where each row gives a form's position within a form set
 * along with display condition text.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("FormSetSequence")]
public class FormSetSequenceTable
{
    [PrimaryKey] public int Id { get; set; }

    public int FormSetId { get; set; }
    public int FormId { get; set; }
    public int Sequence { get; set; }
    public string DisplayCondition { get; set; }
}
