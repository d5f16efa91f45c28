/*
 * Row mapping for FormSetSequence, placing a form id in a form set at a sequence number with a
 * display condition string.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("FormSetSequence")]
    public class FormSetSequenceTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int FormSetId { get; set; }
        public int FormId { get; set; }
        public int Sequence { get; set; }
        public string DisplayCondition { get; set; }
    }
}
