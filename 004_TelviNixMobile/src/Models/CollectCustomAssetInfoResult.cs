/*
 * Result of collecting custom asset info; each value has a type id, free text and an optional
 * chosen option id.
 */
namespace TelviNix.Mobile.Models;

public class CollectCustomAssetInfoResult
{
    public List<CollectCustomAssetInfo> CustomAssetInfos { get; set; } = new();
}

public class CollectCustomAssetInfo
{
    public int CustomAssetInfoTypeId { get; set; }
    public string Value { get; set; }
    public int? OptionId { get; set; }
}
