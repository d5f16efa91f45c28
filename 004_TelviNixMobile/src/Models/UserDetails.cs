namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Represents additional user information that is persisted in the database.
    /// </summary>
    public class UserDetails
    {
        /// <summary>
        /// User is a truck driver.
        /// </summary>
        public bool IsTruckDriver { get; set; }

        /// <summary>
        /// Null when the password has no expiration date on record.
        /// </summary>
        public DateTime? PasswordExpirationDate { get; set; }

        /// <summary>
        /// User has selected an inventory location.
        /// </summary>
        public int? InventoryLocationId { get; set; }

        /// <summary>
        /// User has selected a delivery route.
        /// </summary>
        public int? DeliveryRouteId { get; set; }

        /// <summary>
        /// User has selected a working location.
        /// </summary>
        public int? WorkingLocationId { get; set; }

        /// <summary>
        /// Contains a list of mobile role ids that the authenticated user has, which regulate and open up certain features.
        /// </summary>
        public List<int> MobileRoleIds { get; set; }

        /// <summary>
        /// Contains the app abbreviation for the currently logged in user.
        /// </summary>
        public string AppAbbrev { get; set; }
        /// <summary>
        /// Identifies the client the logged-in user belongs to.
        /// </summary>
        public int ClientId { get; set; }
    }
}
