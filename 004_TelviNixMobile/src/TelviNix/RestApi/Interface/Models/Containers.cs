using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Adds new containers at a location.
    /// </summary>
    [Route("/records/addnewcontainers", "POST")]
    public class AddNewContainers : IReturnVoid, IAddNewRecordRequest
    {
        public AddAssetEnteredAssetCollection Containers { get; set; }
        public ExistingLocationIdentity Location { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    /// <summary>
    /// Records what was sorted into a container in one save.
    /// </summary>
    [Route("/records/sortcontainer", "POST")]
    public class SortContainerRecordSaveRequest : IReturnVoid, IRecordCreationRequest
    {
        public SortContainerTypes SortType { get; set; }
        public ExistingLocationIdentity Location { get; set; }
        public SortContainerEnteredContainer Container { get; set; }
        public SortContainerEnteredAssetCollection Assets { get; set; }
        public List<SortContainerHardGood> HardGoods { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    public class SortContainerEnteredContainer : IRecordCreationAssetWithTId
    {
        public int? TId { get; set; }
        public int? ContainerId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    public class SortContainerEnteredAssetCollection
    {
        public List<SortContainerEnteredAsset> Tagged { get; set; }
        public List<SortContainerNotScannedAsset> NotScanned { get; set; }
    }

    public class SortContainerEnteredAsset : IRecordCreationAssetWithTId
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    public class SortContainerNotScannedAsset
    {
        public ProductCodeExistsRequest ProductCode { get; set; }
        public int Quantity { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    public class SortContainerHardGood
    {
        public HardGoodProductCodeExistsRequest ProductCode { get; set; }
        public decimal Quantity { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    /// <summary>
    /// Closes the sort of a container with the materials used; the custom asset info goes onto
    /// every asset in it.
    /// </summary>
    [Route("/containers/{containertag}/close", "POST")]
    public class CloseContainerRequest : IReturnVoid
    {
        public int ActionTId { get; set; }
        public string ContainerTag { get; set; }
        public DateTime CloseDate { get; set; }
        public Material[] Materials { get; set; }
        public List<CustomProperty> CustomAssetInfoForContainedAssets { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    /// <summary>
    /// The quantities of one material, by quantity type.
    /// </summary>
    public class Material
    {
        public int MaterialCodeId { get; set; }
        public string LotNumber { get; set; }
        public int QuantityRequested { get; set; }
        public int QuantityDelivered { get; set; }
        public int QuantityUsed { get; set; }
        public int QuantityReturned { get; set; }
        public int QuantityAdditional { get; set; }
        public int QuantityDestroyed { get; set; }
    }

    /// <summary>
    /// Starts (or continues) sorting a container for an action.
    /// </summary>
    [Route("/containers/{containertag}/sort", "GET")]
    public class SortContainerRequest : IReturn<SortContainerResult>
    {
        public int ActionTId { get; set; }
        public int LocationTId { get; set; }
        public string ContainerTag { get; set; }
        public bool IncludeChildren { get; set; }
        public bool IncludeAssetAlerts { get; set; }
        public bool SkipStoringStateOnServer { get; set; }
    }

    /// <summary>
    /// A container looked up for an action.
    /// </summary>
    [Route("/containers/{containertag}", "GET")]
    public class ContainerRequest : IReturn<ContainerResult>
    {
        public int ActionTId { get; set; }
        public string ContainerTag { get; set; }
        public bool IncludeChildren { get; set; }
        public bool IncludeAssetAlerts { get; set; }
    }

    /// <summary>
    /// A container with its classification, owner, contents and alerts.
    /// </summary>
    public class ContainerResult
    {
        public int AssetTId { get; set; }
        public int ContainerTId { get; set; }
        public string Tag { get; set; }
        public ProductCodeReference ProductCode { get; set; }
        public OwnershipReference Ownership { get; set; }
        public bool HasChildren { get; set; }
        public List<ContainerResultAsset> Assets { get; set; }
        public List<ContainerResultItemWithQuantity> NotScannedAssets { get; set; }
        public List<ContainerResultHardGoodItemWithQuantity> HardGoods { get; set; }
        public List<ContainerResultAssetAlert> Alerts { get; set; }
    }

    /// <summary>
    /// A container to sort; IsContainerUseChanging tells it is changing to another use.
    /// </summary>
    public class SortContainerResult : ContainerResult
    {
        public bool IsContainerUseChanging { get; set; }
    }

    public class ContainerResultAsset
    {
        public int? AssetTId { get; set; }
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
    }

    public class ContainerResultItemWithQuantity
    {
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
        public int Quantity { get; set; }
    }

    public class ContainerResultHardGoodItemWithQuantity
    {
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
        public decimal Quantity { get; set; }
    }

    public class ContainerResultAssetAlert
    {
        public int AssetTId { get; set; }
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public string AlertText { get; set; }
    }

    /// <summary>
    /// The materials recorded for a container.
    /// </summary>
    [Route("/containers/{containertid}/materials", "GET")]
    public class MaterialsForContainerRequest : IReturn<ContainerMaterialsResult>
    {
        public int ContainerTId { get; set; }
    }

    public class ContainerMaterialsResult
    {
        public List<ContainerMaterial> Materials { get; set; } = new List<ContainerMaterial>();
    }

    /// <summary>
    /// A material recorded for a container by an action.
    /// </summary>
    public class ContainerMaterial
    {
        public int ActionId { get; set; }
        public int MaterialCodeId { get; set; }
        public string Name { get; set; }
        public string LotNumber { get; set; }
    }

    /// <summary>
    /// Sorts a tag into a container; a move from another container needs ConfirmMove.
    /// </summary>
    [Route("/containers/{containertag}/assets", "POST")]
    public class AddAssetToContainerSortRequest : IReturn<SortContainerAssetResult>
    {
        public int ActionTId { get; set; }
        public int LocationTId { get; set; }
        public string ContainerTag { get; set; }
        public string AssetTag { get; set; }
        public bool ConfirmMove { get; set; }
        public bool IncludeAssetAlerts { get; set; }
    }

    /// <summary>
    /// The asset sorted, and whether the move or a container switch must be confirmed.
    /// </summary>
    public class SortContainerAssetResult
    {
        public int AssetTId { get; set; }
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public ProductCodeReference ProductCode { get; set; }
        public OwnershipReference Ownership { get; set; }
        public int UseStateId { get; set; }
        public bool AssetNeedsMoveConfirmation { get; set; }
        public bool IsSwitchingContainer { get; set; }
        public List<SortContainerAssetAlert> Alerts { get; set; } = new List<SortContainerAssetAlert>();
    }

    public class SortContainerAssetAlert
    {
        public int AssetTId { get; set; }
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public string AlertText { get; set; }
    }

    [Route("/containers/{containertag}/notscanned", "POST")]
    public class AddNotScannedToContainerSortRequest : IReturnVoid
    {
        public int LocationTId { get; set; }
        public string ContainerTag { get; set; }
        public ProductCodeReference ProductCode { get; set; }
        public int Quantity { get; set; }
    }

    [Route("/containers/{containertag}/hardgoods", "POST")]
    public class AddHardGoodToContainerSortRequest : IReturnVoid
    {
        public int LocationTId { get; set; }
        public string ContainerTag { get; set; }
        public HardGoodProductCodeReference ProductCode { get; set; }
        public decimal Quantity { get; set; }
    }

    [Route("/containers/{containertag}/assets/{assettag}", "DELETE")]
    public class RemoveAssetFromContainerSortRequest : IReturnVoid
    {
        public int LocationTId { get; set; }
        public string ContainerTag { get; set; }
        public string AssetTag { get; set; }
    }

    /// <summary>
    /// Drops what was sorted into a container so far and starts again.
    /// </summary>
    [Route("/containers/{containertag}/restart", "POST")]
    public class RestartContainerRequest : IReturnVoid
    {
        public int ActionTId { get; set; }
        public string ContainerTag { get; set; }
    }

    /// <summary>
    /// Empties containers.
    /// </summary>
    [Route("/records/emptycontainer", "POST")]
    public class CreateEmptyContainerRecord : IReturnVoid
    {
        public ExistingLocationIdentity Location { get; set; }
        public ContainerCollection Containers { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    public class ContainerCollection
    {
        public List<EnteredContainer> Tagged { get; set; }
    }

    /// <summary>
    /// Records the materials used with a container.
    /// </summary>
    [Route("/records/recordmaterials", "POST")]
    public class CreateRecordMaterialsRecord : IReturnVoid
    {
        public EnteredContainer Container { get; set; }
        public Material[] Materials { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }
}
