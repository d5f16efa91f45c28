/*
 * Deletes the pending orders of a trip named in the path, with no location in the route, and
 * returns no body.
 */
using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    [Route("/trips/{tripnumber}/orders/pending", "DELETE")]
    public class DeleteOrdersByTrip : IReturnVoid
    {
        [ApiMember(DataType="string", Description="The trip number of the trip.", IsRequired=true, Name="TripNumber", ParameterType="path")]
        public string TripNumber { get; set; }
    }
}
