/*
 * Row mapping for FormFields: a named field on a form id, with its configuration as a string.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("FormFields")]
    public class FormFieldTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int FormId { get; set; }
        public string FieldName { get; set; }
        public string Configuration { get; set; }
    }
}
