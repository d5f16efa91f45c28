/*
 * Identifies each kind of secondary workflow by an explicit number starting at 10001, so members
 * can be added or reordered without shifting existing values.
 */
namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows
{
    public enum SecondaryWorkflowType
    {
        ClassifyDeliveryAsset = 10001,
        DeliveryAddLineItem = 10002,
        DeliveryEnterQuantity = 10003,
        ProductEntry = 10004,
        /// <summary>
        /// 10005 is not assigned; ProductSelectQuantity follows ProductEntry at 10006, and later
        /// members continue from there with their own explicit numbers.
        /// </summary>
        ProductSelectQuantity = 10006,
        DeliveryComplaint = 10007,
        SelectProductAndQuantityForLoad = 10008,
        SelectQuantityForLoad = 10009,
        SecondaryAddNew = 10010,
        CollectValveDetails = 10011,
        ClassifyAsset = 10012,
        AddMaterial = 10013,
        ReclassifyAsset = 10014,
        EnterRecordMaterialDetails = 10015,
        AnalysisDetails = 10016,
        CollectReprintReason = 10017,
        CollectMissingProperties = 10018,
        SelectDeliveryLineItem = 10019,
        ManualAssetEntryViaKeyFields = 10020,
        DeliveryServiceItemEntry = 10021,
        ClassifyDeliveryNotScannedOrHardGood = 10022,
        AmendInventoryAddLineItem = 10023,
        MaintenanceWorkOrderEnterQuantity = 10024,
        EditMaintenanceServiceItem = 10025,
        AddMaintenanceServiceItem = 10026,
        MaintenanceAddHardGoods = 10027,
        SelectDeliveryLineItemNS = 10028,
        CollectCai = 10029,
        CollectUnknownAssetInfo = 10030
    }
}
