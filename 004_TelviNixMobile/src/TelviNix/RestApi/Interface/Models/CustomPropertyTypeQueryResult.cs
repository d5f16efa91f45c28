/*
 * Specializes the shared QueryResult container so its items are CustomPropertyTypeResult entries;
 * it adds no members of its own.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    public class CustomPropertyTypeQueryResult : QueryResult<CustomPropertyTypeResult>
    {
    }
}
