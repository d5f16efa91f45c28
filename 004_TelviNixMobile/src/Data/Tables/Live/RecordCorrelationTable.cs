/*
 * Maps a RecordCorrelations row: a correlation id kept as a string, tagged with a numeric type id.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables.Live
{
    [Table("RecordCorrelations")]
    public class RecordCorrelationTable
    {
        public int Id { get; set; }
        public int RecordCorrelationTypeId { get; set; }
        public string CorrelationId { get; set; }
    }
}
