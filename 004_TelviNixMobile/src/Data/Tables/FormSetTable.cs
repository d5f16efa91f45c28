/*
 * Row mapping for FormSets: a form set id and its name.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("FormSets")]
    public class FormSetTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
