/*
 * GET /customers/custompropertytypes takes no parameters and returns the customer custom property
 * types.
 */
using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    [Route("/customers/custompropertytypes", "GET")]
    public class CustomerCustomInfoRequest : IReturn<CustomPropertyTypeQueryResult>
    {

    }
}
