/*
 * Deletes a trip's pending orders at one location with DELETE, binding both values from the path;
 * it returns no body.
 */
using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    [Route("/locations/{locationtid}/trips/{tripnumber}/orders/pending", "DELETE")]
    public class DeleteOrdersByLocationAndTrip : IReturnVoid
    {
        /// <summary>
        /// For example, DELETE /locations/12/trips/T7/orders/pending sets LocationTId to 12 and
        /// TripNumber to "T7".
        /// </summary>
        [ApiMember(DataType = "int", Description = "The TID of the location for the orders", IsRequired = true, Name = "LocationTId", ParameterType = "path")]
        public int LocationTId { get; set; }

        [ApiMember(DataType="string", Description="The trip number of the trip.", IsRequired=true, Name="TripNumber", ParameterType="path")]
        public string TripNumber { get; set; }
    }
}
