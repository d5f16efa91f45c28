// Stand-in of the app's server: the reference and live databases that the device downloads, SQLite files in the
// app's own schema (every table class of 004's Data/Tables, the common carriers' table that 004 keeps beside its
// repository, and the tables that its repositories' SQL reads without a class), built from the store for the
// servicing location.
using System.Reflection;
using SQLite;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Models;

namespace TelviNix.Server;

internal static class MobileDatabases
{
    private static readonly Type[] Tables = typeof(HolderTable).Assembly.GetTypes()
        .Where(t => t.Namespace?.StartsWith("TelviNix.Mobile.Data.Tables", StringComparison.Ordinal) == true && t.GetCustomAttribute<TableAttribute>() != null)
        .Append(typeof(TelviNix.Mobile.Data.Repositories.Reference.CommonCarrierTable))
        .ToArray();

    private static readonly string[] TablesWithoutClass =
    [
        "DeliveryReceiptTemplateOverrideAssignedLocations (DeliveryReceiptTemplateOverrideId integer, LocationId integer)",
        "TruckManifestTemplateOverrideAssignedLocations (TruckManifestTemplateOverrideId integer, LocationId integer)",
        "HardGoodProductCodeAlternateTags (HardGoodProductCodeId integer, AlternateTag varchar)",
        "ProductCodeDisallowedActions (ProductCodeId integer, ActionId integer)",
        "PostFillAnalyteTypeRuleAnalyteInstruments (AnalyticInstrumentId integer, PostFillAnalyteTypeRuleAnalyteId integer)",
        "AnalyticInstrumentPrincipleOptions (AnalyticInstrumentId integer, AnalyticPrincipleId integer)"
    ];

    /// <summary>
    /// The reference data: the device config, the user's details, the actions (those shown on home on one page), and
    /// every table row of the store.
    /// </summary>
    public static byte[] Reference(Store store, User user, int locationId) => Build(store, locationId, connection =>
    {
        connection.Insert(new ConfigTable { Key = "deviceConfig", Json = store.DeviceConfig.ToJson() });
        connection.Insert(new ConfigTable
        {
            Key = "userDetails",
            Json = new UserDetails
            {
                IsTruckDriver = user.IsTruckDriver,
                WorkingLocationId = locationId,
                InventoryLocationId = user.InventoryLocationId,
                DeliveryRouteId = user.DeliveryRouteId,
                MobileRoleIds = user.MobileRoleIds,
                AppAbbrev = store.DeviceConfig.AppAbbrev
            }.ToJson()
        });

        var actions = store.MobileActions;
        connection.InsertAll(actions.Select(a => new ActionTable
        {
            Id = a.TId,
            Name = a.Name,
            CanSaveWithNoAssets = a.CanSaveWithNoAssets,
            IsSavedWithNoAssets = a.IsSavedWithNoAssets,
            SupportsContainers = a.SupportsContainers,
            AdditionalScreens = a.AdditionalScreens,
            TransferActionId = a.TransferActionId,
            GenericConfigJson = a.GenericConfigJson,
            AllowedStatusesForLookup = a.AllowedStatusesForLookup
        }));
        connection.Insert(new ActionPageTable { Id = 1, PageNumber = 1, LocalizedName = "Actions" });
        connection.InsertAll(actions.Where(a => a.ShownOnHome).Select((a, index) => new ActionPageItemTable
        {
            Id = index + 1,
            PageId = 1,
            ActionId = a.TId,
            PagePosition = index
        }));
    });

    /// <summary>
    /// The live data: every table row of the store, the orders being those delivered from the location, with the assets
    /// reserved for them (OrderAssets).
    /// </summary>
    public static byte[] Live(Store store, int locationId) => Build(store, locationId, connection => connection.InsertAll(
        from detail in store.AssetDetails
        join order in store.Orders on detail.ReservedForOrderNumber equals order.OrderNumber
        join asset in store.Assets on detail.AssetId equals asset.Id
        where order.DeliverFromLocationId == locationId
        select new OrderAssetsTable
        {
            Id = asset.Id,
            OrderId = order.Id,
            AssetId = asset.Id,
            TrackNum = asset.TrackNum,
            CrossRef = asset.CrossRef,
            ProductCodeId = asset.ProductCodeId
        }));

    private static byte[] Build(Store store, int locationId, Action<SQLiteConnection> fill)
    {
        var path = Path.GetTempFileName();
        try
        {
            using (var connection = new SQLiteConnection(path))
            {
                connection.RunInTransaction(() =>
                {
                    foreach (var table in Tables)
                    {
                        connection.CreateTable(table);
                    }

                    foreach (var table in TablesWithoutClass)
                    {
                        connection.Execute("create table if not exists " + table);
                    }

                    var orders = store.Orders.Where(o => o.DeliverFromLocationId == locationId).Select(o => o.Id).ToHashSet();
                    foreach (var property in typeof(Store).GetProperties())
                    {
                        if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericArguments()[0].GetCustomAttribute<TableAttribute>() != null)
                        {
                            var rows = ((IEnumerable<object>)property.GetValue(store)).Where(row => row switch
                            {
                                OrderTable order => orders.Contains(order.Id),
                                OrderItemTable item => orders.Contains(item.OrderId),
                                OrderHardGoodItemTable item => orders.Contains(item.OrderId),
                                _ => true
                            });
                            connection.InsertAll(rows, property.PropertyType.GetGenericArguments()[0]);
                        }
                    }

                    fill(connection);
                });
            }

            return File.ReadAllBytes(path);
        }
        finally
        {
            File.Delete(path);
        }
    }
}
