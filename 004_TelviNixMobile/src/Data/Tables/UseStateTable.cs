/*
 * Row mapping for UseStates: a client-given name and an IsEmpty flag per id.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("UseStates")]
    public class UseStateTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string ClientGivenName { get; set; }
        public bool IsEmpty { get; set; }
    }
}
