/*
 * Holds a user's id, names, accounting id, default location and user type.
 */
namespace TelviNix.Mobile.Models
{
    public class User
    {
        public int TId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string AccountingUserId { get; set; }
        public Location DefaultLocation { get; set; }
        public UserType UserType { get; set; }
    }
}
