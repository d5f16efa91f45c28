/*
 * Row mapping for ValidationMessages, holding message text per locale id and message type code.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("ValidationMessages")]
    public class ValidationMessageTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int LocaleId { get; set; }
        public int MessageType { get; set; }
        public string Message { get; set; }
    }
}
