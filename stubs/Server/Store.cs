// Stand-in of the app's server: its store. It starts as a copy of seed.json and is kept in <data>/store.json after
// each change. Where the app has a table for a kind of data, the store holds rows of that table (004's
// Data/Tables classes); what only the server knows (users, trips, lots, records ...) has classes of its own here.
using System.Runtime.Serialization;
using ServiceStack.Text;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Models;
using UserType = TelviNix.RestApi.Interface.Models.UserType;

namespace TelviNix.Server;

public sealed class Store
{
    private string file;

    /// <summary>The data folder, where the store and the uploaded photos are kept.</summary>
    [IgnoreDataMember]
    public string DataDirectory => Path.GetDirectoryName(file);

    // What only the server knows.
    public List<User> Users { get; set; } = new();
    public List<Session> Sessions { get; set; } = new();
    /// <summary>The device config (004's class; tests may change it before the app syncs).</summary>
    public DeviceConfig DeviceConfig { get; set; } = new();
    public List<MobileActionEntry> MobileActions { get; set; } = new();
    public List<Trip> Trips { get; set; } = new();
    public List<BranchTransfer> BranchTransfers { get; set; } = new();
    public List<TruckLoadEntry> TruckLoads { get; set; } = new();
    public List<string> PendingOrderNumbers { get; set; } = new();
    public List<Lot> Lots { get; set; } = new();
    public List<RackState> RackStates { get; set; } = new();
    public List<ContainerState> ContainerStates { get; set; } = new();
    public List<FulfilledItem> Fulfilled { get; set; } = new();
    public List<GuideNumber> GuideNumbers { get; set; } = new();
    public List<WorkOrder> WorkOrders { get; set; } = new();
    public List<RequiredAssetProperty> RequiredAssetProperties { get; set; } = new();

    /// <summary>The days that a fill of a product code keeps, by product code id.</summary>
    public Dictionary<int, int> ShelfLifeDays { get; set; } = new();
    public List<Record> Records { get; set; } = new();
    public List<AssetEvent> History { get; set; } = new();
    public List<AssetDetail> AssetDetails { get; set; } = new();
    /// <summary>The devices registered on the notification hub (see NotificationHub).</summary>
    public List<HubInstallation> Installations { get; set; } = new();

    /// <summary>The next id given to something the server creates (an asset, a record, an order ...).</summary>
    public int NextId { get; set; } = 100000;

    // Rows of the app's own tables.
    public List<LocationTable> Locations { get; set; } = new();
    public List<DeliveryRouteTable> DeliveryRoutes { get; set; } = new();
    public List<HolderTable> Holders { get; set; } = new();
    public List<AddressTable> Addresses { get; set; } = new();
    public List<AssetCategoryTable> AssetCategories { get; set; } = new();
    public List<AssetGroupTable> AssetGroups { get; set; } = new();
    public List<AssetTypeTable> AssetTypes { get; set; } = new();
    public List<AssetFamilyTable> AssetFamilies { get; set; } = new();
    public List<ProductCodeTable> ProductCodes { get; set; } = new();
    public List<ProductCodeForContainerTable> ProductCodesForContainers { get; set; } = new();
    public List<HardGoodProductCodeTable> HardGoodProductCodes { get; set; } = new();
    public List<ServiceProductCodeTable> ServiceProductCodes { get; set; } = new();
    public List<OwnershipTable> Ownerships { get; set; } = new();
    public List<UseStateTable> UseStates { get; set; } = new();
    public List<UnitOfMeasureTable> UnitOfMeasures { get; set; } = new();
    public List<OrderItemOwnerFlagTable> OrderItemOwnerFlags { get; set; } = new();
    public List<CustomAssetInfoTypeTable> CustomAssetInfoTypes { get; set; } = new();
    public List<SubActionCustomAssetInfoTypesTable> SubActionCustomAssetInfoTypes { get; set; } = new();
    public List<SubActionTable> SubActions { get; set; } = new();
    public List<SubActionGroupTable> SubActionGroups { get; set; } = new();
    public List<CustomAssetInfoTypeSubActionsTable> CustomAssetInfoTypeSubActions { get; set; } = new();
    public List<CustomAssetInfoOptionTable> CustomAssetInfoOptions { get; set; } = new();
    public List<ActionToCustomAssetInfoOptionsTable> ActionToCustomAssetInfoOptions { get; set; } = new();
    public List<CustomInfoTypeTable> CustomInfoTypes { get; set; } = new();
    public List<RackTable> Racks { get; set; } = new();
    public List<RackAssetFamilyTable> RackAssetFamilies { get; set; } = new();
    public List<LocaleTable> Locales { get; set; } = new();
    public List<AssetTable> Assets { get; set; } = new();
    public List<BulkTanksTable> BulkTanks { get; set; } = new();
    public List<OrderTable> Orders { get; set; } = new();
    public List<OrderItemTable> OrderItems { get; set; } = new();
    public List<OrderHardGoodItemTable> OrderHardGoodItems { get; set; } = new();
    public List<MaintenanceOrderTable> MaintenanceOrders { get; set; } = new();
    public List<CustomInfoTable> CustomInfo { get; set; } = new();
    public List<ContainerTable> Containers { get; set; } = new();
    public List<ContainerAssetTable> ContainerAssets { get; set; } = new();
    public List<ContainerNonHolderNSAssetTable> ContainerNonHolderNSAssets { get; set; } = new();
    public List<MaterialCodesTable> MaterialCodes { get; set; } = new();
    public List<RecordCorrelationTable> RecordCorrelations { get; set; } = new();
    public List<TelviNix.Mobile.Data.Tables.Reference.DifferenceReasonCodeTable> DifferenceReasonCodes { get; set; } = new();
    public List<PostFillAnalyteTypesTable> PostFillAnalyteTypes { get; set; } = new();
    public List<PostFillAnalyteTypeRulesTable> PostFillAnalyteTypeRules { get; set; } = new();
    public List<PostFillAnalyteTypeRuleAnalytesTable> PostFillAnalyteTypeRuleAnalytes { get; set; } = new();
    public List<FormTable> Forms { get; set; } = new();
    public List<FormSetTable> FormSets { get; set; } = new();
    public List<FormSetRuleTable> FormSetRules { get; set; } = new();
    public List<FormSetSequenceTable> FormSetSequence { get; set; } = new();
    public List<FormFieldTable> FormFields { get; set; } = new();
    public List<ElectronicGuideNumberTypesTable> ElectronicGuideNumberTypes { get; set; } = new();
    public List<DeliveryServiceReasonCodeTable> DeliveryServiceReasonCodes { get; set; } = new();
    public List<TripProductPricesTable> TripProductPrices { get; set; } = new();
    public List<TelviNix.Mobile.Data.Repositories.Reference.CommonCarrierTable> CommonCarriers { get; set; } = new();

    /// <summary>Reads the seed and keeps the store in the data folder.</summary>
    public static Store Load(string seed, string dataDirectory)
    {
        var store = JsonSerializer.DeserializeFromString<Store>(File.ReadAllText(seed));

        // Orders and work orders without a planned date are planned for the day the server starts.
        foreach (var order in store.Orders.Where(o => string.IsNullOrEmpty(o.PlannedDeliveryDate)))
        {
            order.PlannedDeliveryDate = DateTime.Today.ToString("yyyy-MM-dd");
        }

        foreach (var order in store.MaintenanceOrders.Where(o => o.PlannedMaintenanceDate == null))
        {
            order.PlannedMaintenanceDate = DateTime.Today;
        }

        store.file = Path.Combine(dataDirectory, "store.json");
        store.Save();
        return store;
    }

    public void Save() => File.WriteAllText(file, JsonSerializer.SerializeToString(this));

    /// <summary>Puts the store back as the JSON of an earlier state of it holds it.</summary>
    public void Restore(string json)
    {
        var earlier = JsonSerializer.DeserializeFromString<Store>(json);
        foreach (var property in typeof(Store).GetProperties().Where(p => p.CanWrite))
        {
            property.SetValue(this, property.GetValue(earlier));
        }
    }

    public int NewId() => NextId++;
}

/// <summary>A user who signs in with a password, with the details that /users/current reads.</summary>
public sealed class User
{
    public int Id { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string AccountingUserId { get; set; }
    public UserType Type { get; set; }
    public int? DefaultLocationId { get; set; }
    public bool IsTruckDriver { get; set; }
    public int? InventoryLocationId { get; set; }
    public int? DeliveryRouteId { get; set; }
    public List<int> MobileRoleIds { get; set; } = new();
}

/// <summary>A token handed out at sign-in; LogoutToken expires it.</summary>
public sealed class Session
{
    public string Token { get; set; }
    public string LogoutToken { get; set; }
    public int UserId { get; set; }
    public DateTime Expires { get; set; }
}

/// <summary>
/// An action (the Actions table of the reference database), one for each action id of the app's WorkflowConfig.json;
/// the home screen lists those shown on home, in this order.
/// </summary>
public sealed class MobileActionEntry
{
    public int TId { get; set; }
    public string Name { get; set; }
    public bool ShownOnHome { get; set; } = true;
    public bool CanSaveWithNoAssets { get; set; }
    public bool IsSavedWithNoAssets { get; set; }
    public bool SupportsContainers { get; set; }
    public string AdditionalScreens { get; set; }
    public int? TransferActionId { get; set; }
    public string GenericConfigJson { get; set; }
    public string AllowedStatusesForLookup { get; set; }
}

/// <summary>
/// A trip of a branch: the truck that makes it, what was picked for it (its orders are the Orders of the trip
/// number), whether it was loaded and whether its sort was closed.
/// </summary>
public sealed class Trip
{
    public int Id { get; set; }
    public string TripNumber { get; set; }
    public int LocationId { get; set; }
    public int TruckId { get; set; }
    public bool IsLoaded { get; set; }
    public bool IsSortClosed { get; set; }
    public List<int> PickedAssetIds { get; set; } = new();
    public List<PickedItem> PickedNotScanned { get; set; } = new();
    public List<PickedItem> PickedHardGoods { get; set; } = new();
}

/// <summary>
/// A transfer of products from one branch to another on a trip: what it asks for, what was loaded for it, whether
/// it was sent and received.
/// </summary>
public sealed class BranchTransfer
{
    public int Id { get; set; }
    public string OrderNumber { get; set; }
    public string TripNumber { get; set; }
    public int FromLocationId { get; set; }
    public int ToLocationId { get; set; }
    public List<PickedItem> Items { get; set; } = new();
    public List<PickedItem> HardGoods { get; set; } = new();
    public List<int> AssetIds { get; set; } = new();
    public List<PickedItem> LoadedNotScanned { get; set; } = new();
    public List<PickedItem> LoadedHardGoods { get; set; } = new();
    public bool Sent { get; set; }
    public bool Received { get; set; }
}

/// <summary>A load, unload or amendment of a truck: the assets, not scanned products and hard goods it counted.</summary>
public sealed class TruckLoadEntry
{
    public int RecordId { get; set; }
    public int TruckId { get; set; }
    public int LocationId { get; set; }
    public int UserId { get; set; }
    public DateTime Date { get; set; }
    public string TripNumber { get; set; }
    public bool IsUnload { get; set; }
    public bool IsAmend { get; set; }
    public List<int> AssetIds { get; set; } = new();
    public List<PickedItem> NotScanned { get; set; } = new();
    public List<PickedItem> HardGoods { get; set; } = new();
}

/// <summary>A quantity of a product code (or hard good), by lot when it has one.</summary>
public sealed class PickedItem
{
    public int ProductCodeId { get; set; }
    public decimal Quantity { get; set; }
    public string LotNumber { get; set; }
}

/// <summary>
/// A product lot, or a fill ramp lot opened on a rack under a product lot: open or closed, whether a fill used it
/// (its assets are those that carry its lot number), and how many of its labels were printed.
/// </summary>
public sealed class Lot
{
    public int Id { get; set; }
    public string LotNumber { get; set; }
    public string ParentLotNumber { get; set; }
    public int LocationId { get; set; }
    public int? ProductCodeId { get; set; }
    public int? AssetFamilyId { get; set; }
    public int? RackId { get; set; }
    public bool IsRampLot { get; set; }
    public bool IsOpen { get; set; } = true;
    public bool InUse { get; set; }
    public DateTime? ExpirationDate { get; set; }
    public string CreatedBy { get; set; }
    public DateTime Created { get; set; } = DateTime.UtcNow;
    public int PrintedLabels { get; set; }
}

/// <summary>A container being sorted: the hard goods put in it, and the materials recorded for it by action.</summary>
public sealed class ContainerState
{
    public int ContainerId { get; set; }
    public int? SortActionId { get; set; }
    public List<PickedItem> HardGoods { get; set; } = new();
    public List<ContainerMaterialEntry> Materials { get; set; } = new();
}

public sealed class ContainerMaterialEntry
{
    public int ActionId { get; set; }
    public int MaterialCodeId { get; set; }
    public string LotNumber { get; set; }
}

/// <summary>A service item or hard good that a maintenance record fulfilled on a work order.</summary>
public sealed class FulfilledItem
{
    public string OrderNumber { get; set; }
    public int? ServiceProductCodeId { get; set; }
    public int? HardGoodProductCodeId { get; set; }
    public int? OwnerFlagId { get; set; }
    public decimal? LineNumber { get; set; }
    public decimal Quantity { get; set; }
}

/// <summary>The electronic guide number issued for the returns of an order.</summary>
public sealed class GuideNumber
{
    public string TripNumber { get; set; }
    public string OrderNumber { get; set; }
    public string Number { get; set; }
}

/// <summary>Who has a fill rack reserved, and the fill paused on it.</summary>
public sealed class RackState
{
    public int RackId { get; set; }
    public string Rack { get; set; }
    public int? ReservedByUserId { get; set; }
    public int? AssetFamilyId { get; set; }
    public string PausedFillData { get; set; }
    public int? PausedByUserId { get; set; }
    public DateTime? PauseTime { get; set; }
}

/// <summary>A fill work order of a location: how many of a product code to fill, and how many fills have filled.</summary>
public sealed class WorkOrder
{
    public int Id { get; set; }
    public string OrderNumber { get; set; }
    public int LocationId { get; set; }
    public int ProductCodeId { get; set; }
    public int? AssetFamilyId { get; set; }
    public int OrderedQuantity { get; set; }
    public int FilledQuantity { get; set; }
    public int Priority { get; set; }
    public string LotNumber { get; set; }
    public string PlannedFulfillmentDate { get; set; }
}

/// <summary>A request that the app posted, kept as it came (its type and JSON).</summary>
public sealed class Record
{
    public int Id { get; set; }
    public string Type { get; set; }
    public int UserId { get; set; }
    public DateTime Received { get; set; }
    public string Json { get; set; }
}

/// <summary>What the server knows of an asset beyond its row in the app's Assets table.</summary>
public sealed class AssetDetail
{
    public int AssetId { get; set; }
    public string ReservedForOrderNumber { get; set; }
    public List<string> Notes { get; set; } = new();
    public List<string> Alerts { get; set; } = new();

    /// <summary>Custom asset property values by property type id.</summary>
    public Dictionary<int, string> Properties { get; set; } = new();

    public bool HasBeenFilled { get; set; }

    public DateTime Since { get; set; } = DateTime.UtcNow;
}

/// <summary>
/// A property that the assets of a product code must have, by the form field that collects it (whose configuration
/// names the property type): the lookups list it among an asset's missing properties while the asset has no value.
/// </summary>
public sealed class RequiredAssetProperty
{
    public int ProductCodeId { get; set; }
    public int FormFieldId { get; set; }
}

/// <summary>One line of an asset's history: a record that moved it.</summary>
public sealed class AssetEvent
{
    public int AssetId { get; set; }
    public int RecordId { get; set; }
    public int ActionId { get; set; }
    public string ActionName { get; set; }
    public DateTime Date { get; set; }
    public int? LocationId { get; set; }
    public int? HolderId { get; set; }
    public int? OriginLocationId { get; set; }
    public int? OriginHolderId { get; set; }
    public string Invoice { get; set; }
}
