using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Finds assets by tag, returning the fields and custom property types asked for.
    /// </summary>
    [Route("/assets/tags/{tag}", "GET")]
    public class AssetsByTag : IReturn<AssetQueryResult>
    {
        public string Tag { get; set; }
        public List<string> Fields { get; set; }
        public List<int> CustomAssetPropertyTypes { get; set; }
        public bool IncludeContainerChildren { get; set; }
        public bool IncludeContainerParent { get; set; }
        public bool IncludeAssetAlerts { get; set; }
    }

    [Route("/assets/serialnumbers/{serialnumber}", "GET")]
    public class AssetsBySerial : IReturn<AssetQueryResult>
    {
        public string SerialNumber { get; set; }
        public List<string> Fields { get; set; }
        public List<int> CustomAssetPropertyTypes { get; set; }
        public bool IncludeContainerChildren { get; set; }
        public bool IncludeContainerParent { get; set; }
    }

    [Route("/assets/{tid}", "GET")]
    public class AssetRequest : IReturn<AssetQueryResult>
    {
        public int TId { get; set; }
        public List<string> Fields { get; set; }
        public List<int> CustomAssetPropertyTypes { get; set; }
        public bool IncludeContainerChildren { get; set; }
        public bool IncludeContainerParent { get; set; }
    }

    /// <summary>
    /// Finds assets by tag under the rules of an action; the key field values narrow the match.
    /// </summary>
    [Route("/actions/{actionid}/assets/tags/{tag}", "GET")]
    public class AssetsByTagForAction : IReturn<AssetQueryResult>
    {
        public int ActionId { get; set; }
        public string Tag { get; set; }
        public List<CustomProperty> CustomProperties { get; set; }
        public ProductCodeReference ProductCode { get; set; }
        public AssetFamilyReference AssetFamily { get; set; }
        public LocationReference Location { get; set; }
        public FillMeasurement FillPressure { get; set; }
        public bool IsDeliver { get; set; }
        public bool IncludeContainerChildren { get; set; }
        public bool IncludeAllCustomProperties { get; set; }
        public bool IncludeAssetReservationInfo { get; set; }
        public bool IncludeAssetAlerts { get; set; }
        public bool IncludePackedAssets { get; set; }
        public bool IncludeOrderItemOwnerFlag { get; set; }
        public string AppVersion { get; set; }
    }

    /// <summary>
    /// Finds assets by serial number under the rules of an action.
    /// </summary>
    [Route("/actions/{actionid}/assets/serialnumbers", "GET")]
    public class AssetsBySerialForAction : IReturn<AssetQueryResult>
    {
        public int ActionId { get; set; }
        public string SerialNumber { get; set; }
        public List<CustomProperty> CustomProperties { get; set; }
        public ProductCodeReference ProductCode { get; set; }
        public AssetFamilyReference AssetFamily { get; set; }
        public bool IsDeliver { get; set; }
        public bool IncludeContainerChildren { get; set; }
        public bool IncludeAllCustomProperties { get; set; }
        public bool IncludeAssetReservationInfo { get; set; }
        public bool IncludeAssetAlerts { get; set; }
        public bool IncludePackedAssets { get; set; }
        public bool IncludeOrderItemOwnerFlag { get; set; }
        public string AppVersion { get; set; }
    }

    [Route("/packs/unmake/assets/tags/{tag}", "GET")]
    public class AssetsByTagForUnmakePack : IReturn<AssetQueryResult>
    {
        public string Tag { get; set; }
    }

    [Route("/packs/add/assets/tags/{tag}", "GET")]
    public class AssetsByTagForAddToPack : IReturn<AssetQueryResult>
    {
        public string Tag { get; set; }
        public int PackProductCodeId { get; set; }
    }

    [Route("/assets/tags/{tag}/previouslyused", "GET")]
    public class AssetsByTagPreviouslyUsedValidation : IReturn<AssetsByTagPreviouslyUsedValidationResult>
    {
        public string Tag { get; set; }
    }

    /// <summary>
    /// Whether a tag was ever given to an asset.
    /// </summary>
    public class AssetsByTagPreviouslyUsedValidationResult
    {
        public bool PreviouslyUsed { get; set; }
    }

    [Route("/customassetproperties", "GET")]
    public class CustomAssetPropertiesRequest : IReturn<CustomPropertyTypeQueryResult>
    {
    }
}
