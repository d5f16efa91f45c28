/*
 * Data sources a search can run against, covering locations, holders, asset families, product
 * codes, carriers, routes, trips, printers and devices. Values are implicit and follow position,
 * so inserting a member renumbers every member after it, and any numeric value kept elsewhere
 * would then point at a different source.
 */
namespace TelviNix.Mobile.UI.Controllers.Options
{
    public enum SearchType
    {
        AllLocations,
        AssetFamilies,
        AssetFamiliesByRack,
        AssetFamilyCollections,
        BluetoothPrinters,
        BranchLocations,
        BranchLocationsAndTrucks,
        CommonCarriers,
        CustomList,
        DeliveryRoutes,
        DeliveryServiceReasonCodes,
        Departments,
        HardGoodProductCodes,
        HoldersAndBranchesForTransfers,
        HoldersForMaintenanceWorkOrder,
        HoldersForDelivery,
        HoldersForFotActions,
        HoldersForNonDelivery,
        HoldersOrLocationsForCreateOrder,
        LocationsByFilter,
        MaintenanceOrderTrips,
        Materials,
        OnlineLookup,
        OrderTrips,
        OwnerFlags,
        Ownerships,
        Products,
        Racks,
        RecordCorrelationId,
        ResellerLocations,
        ServiceProductCodes,
        SupplierLocations,
        TopLevelHolders,
        TrovanLid710Devices,
        Trucks
    }
}
