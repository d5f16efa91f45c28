namespace TelviNix.Mobile.Core.Specifications;

public enum ScanItemType
{
    /// <summary>
    /// No explicit values; inserting a member shifts every later number, which breaks any stored or
    /// compared integers.
    /// </summary>
    Any,
    LocationStr,
    TruckLocationStr,
    CustomerIdForDelivery,
    CustomerIdForNonDelivery,
    FotCustomerId,
    OrderNumber,
    MaintenanceWorkOrderNumber,
    CustomerIdForMaintenance,
    ProductCode,
    ServiceProductCode,
    HardGood,
    ContainerProductCode,
    Tag,
    SerialNumber,
    Ownership,
    DynamicFormField,
    Date,
    WeekYear,
    MonthYear,
    LotNumber,
    Trip,
    OrderTrip,
    MaintenanceWorkOrderTrip,
    OrderOrAdHocTrip,
    Printer,
    AssetFamily,
    AssetFamilyCollection,
    UnknownCompound,
    ProductCodeWithLotCompound,
    LotNumberNextProductCodeForSort,
    UnknownItem,
    Rack,
    AssetFamiliesForRack,
    Pressure,
    RfidDevice,
    /// <summary>
    /// None is not first, so default(ScanItemType) is Any, not None.
    /// </summary>
    None,
    LotNumberFromCompound,
    // NOTE: BranchLocation concept doesn't differ from client to client (see LocationStr)
    // it's more of a legacy name that we pass on to clients to map to their own terms.
    BranchLocationStr,
    BranchOrTruckLocationStr,
    CommonCarrier,
    BranchLocationOrHolder,
    DeliveryNumber,
    Description,
    Item,
}
