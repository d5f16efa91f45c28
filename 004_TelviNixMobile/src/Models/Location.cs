/*
 * Holds a location record and can copy it into a Truck.
 */
namespace TelviNix.Mobile.Models
{
    public class Location
    {
        public int TId { get; set; }
        public string MId { get; set; }
        public string Name { get; set; }
        public int SortOrder { get; set; }
        public LocationType? Type { get; set; }
        public string LotNumberId { get; set; }
        public string DeliveryId { get; set; }
        public LocationPermissionTypes PermissionType { get; set; }
        public int? AddressId { get; set; }

        /// <summary>
        /// Copies the name, ids, lot number id, sort order and delivery id. Type and AddressId are
        /// not carried over, and the truck gets Full permission whatever PermissionType this
        /// location has.
        /// </summary>
        public Truck ConvertToTruck()
        {
            return new Truck
            {
                Name = Name,
                TId = TId,
                LotNumberId = LotNumberId,
                MId = MId,
                SortOrder = SortOrder,
                DeliveryId = DeliveryId,
                PermissionType = LocationPermissionTypes.Full
            };
        }
    }
}
