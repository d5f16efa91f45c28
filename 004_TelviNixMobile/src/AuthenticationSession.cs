/*
 * Holds the signed-in user's session data for Newtonsoft.Json, which skips the computed IsValid
 * check. Truck and OrderTrip live in private fields, and their getters return null once the stored
 * object's own Expired() check reports true.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile
{
    public class AuthenticationSession
    {
        public Int32 UserId { get; set; }

        public String Token { get; set; }

        public String LogoutToken { get; set; }

        public DateTime? Expiration { get; set; }

        public String AccountingUserId { get; set; }

        public String FirstName { get; set; }

        public String LastName { get; set; }

        public String Username { get; set; }

        public String UserDisplayName
        {
            // Trimming drops the joining space when a part is missing: FirstName "Ann" with
            // LastName null gives "Ann", and with both null the result is an empty string.
            get { return (FirstName + " " + LastName).Trim(); }
        }
        
        public String SessionId { get; set; }

        public UserType UserType { get; set; }

        public int? DefaultLocationTId { get; set; }

        public Location InventoryLocation { get; set; }

        public DeliveryRoute DeliveryRoute { get; set; }

        private Truck truck;

        public Truck Truck
        {
            // An expired truck reads as null but stays in the field until a new value is set.
            get { return (truck != null && !truck.Expired()) ? truck : null; }
            set { truck = value; }
        }

        public OrderTrip OrderTrip
        {
            get { return (orderTrip != null && !orderTrip.Expired()) ? orderTrip : null; }
            set { orderTrip = value; }
        }

        private OrderTrip orderTrip;

        public string PostLogoutRedirectUri { get; set; }

        public bool IsLocalConnection { get; set; }

        [JsonIgnore]
        public bool IsValid
        {
            get
            {
                if (UserType == UserType.NotSet)
                {
                    return false;
                }

                if (UserType == UserType.ClientUser)
                {
                    if (!DefaultLocationTId.HasValue)
                    {
                        return false;
                    }
                }

                // After the user-type checks, the session also needs a positive user id, a token
                // with a value and an expiration still ahead of UtcNow.
                return UserId > 0 && Token.HasValue() && DateTime.UtcNow.IsBefore(Expiration);
            }
        }
    }
}
