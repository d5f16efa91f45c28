/*
 * Extends asset classification options with delivery settings: return-only mode, bulk tank
 * exclusion, product code and owner flag limits, comments and an initial owner flag.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class DeliveryAssetClassificationOptions : AssetClassificationOptions
{
    public bool HasValidReturnTemporaryTagScan { get; set; }
    public bool ReturnsOnly { get; set; }
    public bool DisallowBulkTanks { get; set; }
    public bool ShowComments { get; set; }
    public List<int> LimitToProductCodeIds { get; set; }
    public int? LimitToOwnerFlagId { get; set; }
    public OrderItemOwnerFlag InitialOwnerFlag { get; set; }

    /// <summary>
    /// Always true for this type, and never serialized.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public override bool CollectingDeliveryInfo => true;

    /// <summary>
    /// The direction counts as unknown unless ReturnsOnly is set.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public bool DeliveryDirectionUnknown => !ReturnsOnly;
}
