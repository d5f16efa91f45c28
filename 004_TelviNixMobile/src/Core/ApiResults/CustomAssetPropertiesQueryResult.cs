/*
 * Query result whose rows are property types, each an integer TId with an optional name.
 */
namespace TelviNix.Mobile.Core.ApiResults;

public class CustomAssetPropertiesQueryResult : QueryResult<CustomAssetPropertiesQueryResult.CustomAssetPropertyType>
{
    public class CustomAssetPropertyType
    {
        public int TId { get; set; }
        public string? Name { get; set; }
    }
}
