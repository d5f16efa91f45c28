/*
 * Row mapping for Forms: an id, a title and a version kept as a string.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("Forms")]
    public class FormTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Title { get; set; }
        public string Version { get; set; }
    }
}
