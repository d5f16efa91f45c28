/*
 * A QueryResult whose items are CustomerResult entries; it declares nothing further.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    public class CustomerQueryResult : QueryResult<CustomerResult>
    {
    }
}
