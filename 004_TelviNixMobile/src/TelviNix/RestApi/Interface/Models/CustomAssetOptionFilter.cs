using System.Collections.Generic;
using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Asks which options of a custom asset info type apply for an action, given the product code,
    /// asset family, asset type, form field and the values already entered.
    /// </summary>
    [Route("/customassetproperties/{tid}/options/filter", "POST")]
    public class CustomAssetOptionFilterRequest : IReturn<CustomAssetOptionFilterResult>
    {
        public int TId { get; set; }
        public int ActionTId { get; set; }
        public int FormFieldTId { get; set; }
        public int AssetFamilyTId { get; set; }
        public int AssetTypeTId { get; set; }
        public int ProductCodeTId { get; set; }
        public List<CustomAssetPropertyValue> CustomAssetProperties { get; set; }
    }

    public class CustomAssetPropertyValue
    {
        public int TypeTId { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// The ids of the options that apply.
    /// </summary>
    public class CustomAssetOptionFilterResult
    {
        public List<CustomAssetOptionIdentity> Options { get; set; }
    }

    public class CustomAssetOptionIdentity
    {
        public int TId { get; set; }
    }
}
