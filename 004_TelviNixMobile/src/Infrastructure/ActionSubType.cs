/*
 * Sub-types of app actions, each given an explicit integer from 0 to 31, so the numbers stay fixed
 * when members move or values are stored; IWorkflowRepository takes this type as a nullable
 * parameter.
 */
namespace TelviNix.Mobile.Infrastructure;

public enum ActionSubType
{
    /// <summary>
    /// Zero, so a default-initialised field or unset value reads as NotApplicable.
    /// </summary>
    NotApplicable = 0,
    StandardDelivery = 1,
    StandardDeliveryScanAssetsFirst = 2,
    PodDelivery = 3,
    LoadTruckOffline = 4,
    LoadTruckOnlineWithTripNumber = 5,
    LoadTruckOnline = 6,
    UnloadTruckOffline = 7,
    UnloadTruckOnlineWithTripNumber = 8,
    UnloadTruckOnlineWithReconciliation = 9,
    AddNewWithoutLookup = 10,
    AddNewGenericWithLookup = 11,
    ReplaceBarcodeOffline = 12,
    ReplaceBarcodeOnline = 13,
    NormalFill = 14,
    RackFill = 15,
    ReclassifyProductCodeSelectedFirst = 16,
    ReclassifyAssetFamilySelectedFirst = 17,
    CustomerAuditOffline = 18,
    CustomerAuditOnline = 19,
    VendorReceiveNormal = 20,
    VendorReceiveGeneratedProductCode = 21,
    AddContainerWithoutKeyFields = 22,
    AddContainerWithKeyFields = 23,
    StandardMaintenance = 24,
    MaintenanceWithKeyFields = 25,
    PrintLotLabelsStandard = 26,
    PrintAllLotLabels = 27,
    SimplePodDelivery = 28,
    RegisterTemporaryAsset = 29,
    /// <summary>
    /// Numbered 30, after RegisterTemporaryAsset, though it sits with the vendor receive values 20
    /// and 21 by name.
    /// </summary>
    VendorReceiveNormalWithOnlineLookup = 30,
    SortContainerForMaintenance = 31
}
