/*
 * Trip details tied to a truck, where a null IsTripLoaded stays distinct from false, plus a
 * lighter trip shape used for unloading.
 */
namespace TelviNix.Mobile.Models
{
    public class Trip
    {
        public string TripNumber { get; set; }
        public int TruckId { get; set; }
        public string TruckName { get; set; }
        public bool? IsTripLoaded { get; set; }
    }

    public class TripForUnloadTruck
    {
        public int Id { get; set; }
        public string TripNumber { get; set; }
        public bool IsLastTripNumberUsed { get; set; }
    }
}
