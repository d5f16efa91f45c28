using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Fragment.App;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Activities;
using Uri = Android.Net.Uri;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    /// <summary>
    /// Moves between the app's screens: each view is an activity started by Intent or a dialog
    /// fragment shown over the current screen. Options and data go with the screen (NavigationData);
    /// a modal's or secondary workflow's result comes back through the returned task.
    /// </summary>
    public class AndroidNavigationProvider : INavigationProvider
    {
        /// <summary>
        /// The screens the app has, by view: dialog views show a fragment over the given activity,
        /// the others start the activity type.
        /// </summary>
        private static readonly Dictionary<MobileViews, MobileViewConfig> Views = new Dictionary<MobileViews, MobileViewConfig>
        {
            { MobileViews.Login, new MobileViewConfig(null, typeof(LoginActivity)) },
            { MobileViews.Home, new MobileViewConfig(null, typeof(HomeActivity)) },
            { MobileViews.DeliverySelectNotScannedLineItem, new MobileViewConfig(null, typeof(SelectNotScannedLineItemActivity)) },
            { MobileViews.EnterReprintReasonDetails, new MobileViewConfig(null, typeof(EnterReprintReasonDetailsActivity)) },
            { MobileViews.SecondaryMaintenanceEnterCustomAssetInfo, new MobileViewConfig(null, typeof(SecondaryMaintenanceEnterCustomAssetInfoActivity)) },
            { MobileViews.CollectMissingProperties, new MobileViewConfig(null, typeof(CollectMissingPropertiesActivity)) },
            { MobileViews.SecondarySelectOwnedByHolder, new MobileViewConfig(null, typeof(SelectOwnedByHolderActivity)) },
            { MobileViews.SelectProductCodeForAsset, new MobileViewConfig(null, typeof(SelectProductCodeForAssetActivity)) },
            { MobileViews.EnterText, new MobileViewConfig(ShowFragment<EnterTextFragment>, null) },
            { MobileViews.PasswordEntry, new MobileViewConfig(ShowFragment<PasswordEntryFragment>, null) },
            { MobileViews.HardwareScanSimulator, new MobileViewConfig(ShowFragment<HardwareScanSimulatorFragment>, null) },
            { MobileViews.ExecutePrintJob, new MobileViewConfig(ShowFragment<ExecutePrintJobFragment>, null) },

            // A. Deliveries, orders and receipts
            { MobileViews.SelectOrder, new MobileViewConfig(null, typeof(SelectOrderActivity)) },
            { MobileViews.DeliveryList, new MobileViewConfig(null, typeof(DeliveryListActivity)) },
            { MobileViews.DeliveryEnterAssets, new MobileViewConfig(null, typeof(DeliveryEnterAssetsActivity)) },
            { MobileViews.DeliveryConfirm, new MobileViewConfig(null, typeof(DeliveryConfirmActivity)) },
            { MobileViews.RequestGuideNumberForReturnedAssets, new MobileViewConfig(null, typeof(RequestGuideNumberForReturnedAssetsActivity)) },
            { MobileViews.AwaitRequestedGuideNumberResponse, new MobileViewConfig(null, typeof(AwaitRequestedGuideNumberResponseActivity)) },
            { MobileViews.DeliveryItemsNotMatching, new MobileViewConfig(null, typeof(DeliveryItemsNotMatchingActivity)) },
            { MobileViews.DeliverySignature, new MobileViewConfig(null, typeof(DeliverySignatureActivity)) },
            { MobileViews.DeliveryScan, new MobileViewConfig(null, typeof(DeliveryScanActivity)) },
            { MobileViews.DeliveryManualAssetEntry, new MobileViewConfig(null, typeof(DeliveryManualAssetEntryActivity)) },
            { MobileViews.DeliveryReviewItems, new MobileViewConfig(null, typeof(DeliveryReviewItemsActivity)) },
            { MobileViews.CollectSignature, new MobileViewConfig(null, typeof(CollectSignatureActivity)) },
            { MobileViews.PublishReceipt, new MobileViewConfig(null, typeof(PublishReceiptActivity)) },
            { MobileViews.PublishEmailReceipt, new MobileViewConfig(null, typeof(PublishEmailReceiptActivity)) },
            { MobileViews.DeliveryEnterOrderInfo, new MobileViewConfig(null, typeof(DeliveryEnterOrderInfoActivity)) },
            { MobileViews.SelectAssetProductCodeForDelivery, new MobileViewConfig(null, typeof(SelectAssetProductCodeForDeliveryActivity)) },
            { MobileViews.DeliveryClassificationDetails, new MobileViewConfig(null, typeof(DeliveryClassificationDetailsActivity)) },
            { MobileViews.SelectNsHgProductCodeForDelivery, new MobileViewConfig(null, typeof(SelectNsHgProductCodeForDeliveryActivity)) },
            { MobileViews.SelectOrderItemDetails, new MobileViewConfig(null, typeof(SelectOrderItemDetailsActivity)) },
            { MobileViews.DeliveryEnterQuantity, new MobileViewConfig(null, typeof(DeliveryEnterQuantityActivity)) },
            { MobileViews.EnterNotScannedVolume, new MobileViewConfig(null, typeof(EnterNotScannedVolumeActivity)) },
            { MobileViews.EnterDeliveryServiceItemDetails, new MobileViewConfig(null, typeof(EnterDeliveryServiceItemDetailsActivity)) },
            { MobileViews.OrderDetails, new MobileViewConfig(null, typeof(OrderDetailsActivity)) },
            { MobileViews.EnterCommonCarrierDetails, new MobileViewConfig(null, typeof(EnterCommonCarrierDetailsActivity)) },
            { MobileViews.DeliveryComplaintEnterAssets, new MobileViewConfig(null, typeof(DeliveryComplaintEnterAssetsActivity)) },
            { MobileViews.DeliveryComplaintSelectReason, new MobileViewConfig(null, typeof(DeliveryComplaintSelectReasonActivity)) },
            { MobileViews.SelectCurrency, new MobileViewConfig(null, typeof(SelectItemActivity<CurrencyOption>)) },
            { MobileViews.SelectDeliveries, new MobileViewConfig(null, typeof(SelectDeliveriesActivity)) },
            { MobileViews.SelectUnsignedRecords, new MobileViewConfig(null, typeof(SelectDeliveriesActivity)) },
            { MobileViews.ConfirmUnsignedRecords, new MobileViewConfig(null, typeof(ConfirmUnsignedRecordsActivity)) },
            { MobileViews.PrintMultipleReceipts, new MobileViewConfig(null, typeof(PrintMultipleReceiptsActivity)) },
            { MobileViews.ReviewStandardDelivery, new MobileViewConfig(null, typeof(ReviewStandardDeliveryActivity)) },
            { MobileViews.SelectRecentPayments, new MobileViewConfig(null, typeof(SelectRecentPaymentsActivity)) },
            { MobileViews.ReviewPaymentTotals, new MobileViewConfig(null, typeof(ReviewPaymentTotalsActivity)) },
            { MobileViews.ReserveAssetsSelectOrder, new MobileViewConfig(null, typeof(ReserveAssetsSelectOrderActivity)) },
            { MobileViews.CreateOrderSelectType, new MobileViewConfig(null, typeof(CreateOrderSelectTypeActivity)) },
            { MobileViews.CreateOrderItems, new MobileViewConfig(null, typeof(CreateOrderItemsActivity)) },
            { MobileViews.CreateOrderScan, new MobileViewConfig(null, typeof(CreateOrderScanActivity)) },
            { MobileViews.CreateOrderManualAssetEntry, new MobileViewConfig(null, typeof(CreateOrderManualAssetEntryActivity)) },
            { MobileViews.CreateOrderDetails, new MobileViewConfig(null, typeof(CreateOrderDetailsActivity)) },
            { MobileViews.ConfirmActionTransfer, new MobileViewConfig(null, typeof(ConfirmActionTransferActivity)) },
            { MobileViews.CollectBulkDeliveryDetails, new MobileViewConfig(null, typeof(CollectBulkDeliveryDetailsActivity)) },
            { MobileViews.CollectBulkDeliveryDetailsView, new MobileViewConfig(null, typeof(CollectBulkDeliveryDetailsActivity)) },
            { MobileViews.ChooseShipOrReturn, new MobileViewConfig(ShowFragment<ChooseShipOrReturnFragment>, null) },
            { MobileViews.ChooseTransferOrReturn, new MobileViewConfig(ShowFragment<ChooseTransferOrReturnFragment>, null) },
            { MobileViews.OrderNotes, new MobileViewConfig(ShowFragment<OrderNotesFragment>, null) },
            { MobileViews.ViewNotes, new MobileViewConfig(ShowFragment<ViewNotesFragment>, null) },
            { MobileViews.EnterPayments, new MobileViewConfig(null, typeof(EnterPaymentsActivity)) },
            { MobileViews.EnterPaymentDetails, new MobileViewConfig(null, typeof(EnterPaymentDetailsActivity)) },

            // B. Trucks, trips, branch transfers and inventory
            { MobileViews.LoadTruckReviewItems, new MobileViewConfig(null, typeof(LoadTruckReviewItemsActivity)) },
            { MobileViews.ReviewEnteredItems, new MobileViewConfig(null, typeof(ReviewEnteredItemsActivity)) },
            { MobileViews.BranchTransferSendReviewItems, new MobileViewConfig(null, typeof(BranchTransferSendReviewItemsActivity)) },
            { MobileViews.SortTripReviewItems, new MobileViewConfig(null, typeof(SortTripReviewItemsActivity)) },
            { MobileViews.SelectProductForLoad, new MobileViewConfig(null, typeof(SelectProductForLoadActivity)) },
            { MobileViews.SelectLineItem, new MobileViewConfig(null, typeof(SelectLineItemActivity)) },
            { MobileViews.SelectUnitOfMeasure, new MobileViewConfig(null, typeof(SelectItemActivity<UnitOfMeasure>)) },
            { MobileViews.TruckLoadInventoryDetails, new MobileViewConfig(null, typeof(TruckLoadInventoryDetailsActivity)) },
            { MobileViews.AmendTruckInventory, new MobileViewConfig(ShowFragment<AmendTruckInventoryFragment>, null) },
            { MobileViews.PublishTruckManifest, new MobileViewConfig(null, typeof(PublishTruckManifestActivity)) },
            { MobileViews.BranchTransferItemsNotMatching, new MobileViewConfig(null, typeof(BranchTransferItemsNotMatchingActivity)) },
            { MobileViews.SortTripItemsNotMatching, new MobileViewConfig(null, typeof(BranchTransferItemsNotMatchingActivity)) },
            { MobileViews.LoadTruckSelectTrip, new MobileViewConfig(null, typeof(SelectTripActivity)) },
            { MobileViews.UnloadTripTruckSelectTruck, new MobileViewConfig(null, typeof(SelectTripActivity)) },
            { MobileViews.SortTripSelectTrip, new MobileViewConfig(null, typeof(SelectTripActivity)) },
            { MobileViews.LoadTruckTripLineItems, new MobileViewConfig(null, typeof(LoadTruckTripLineItemsActivity)) },
            { MobileViews.TruckLoadInventorySummary, new MobileViewConfig(null, typeof(TruckLoadInventorySummaryActivity)) },
            { MobileViews.BranchTransferSelectTripOrder, new MobileViewConfig(null, typeof(BranchTransferSelectTripOrderActivity)) },
            { MobileViews.SelectAmendItemDetails, new MobileViewConfig(null, typeof(SelectAmendItemDetailsActivity)) },
            { MobileViews.AmendInventoryEnterQuantity, new MobileViewConfig(null, typeof(AmendInventoryEnterQuantityActivity)) },
            { MobileViews.SelectProductQuantity, new MobileViewConfig(null, typeof(SelectProductQuantityActivity)) },
            { MobileViews.EnterProductQuantityForLoad, new MobileViewConfig(null, typeof(EnterProductQuantityForLoadActivity)) },
            { MobileViews.PhysicalInventoryDetails, new MobileViewConfig(null, typeof(PhysicalInventoryDetailsActivity)) },

            // C. Fills, lots, labels, measurements and vendor receipts
            { MobileViews.FillEnterRackInfo, new MobileViewConfig(null, typeof(FillEnterRackInfoActivity)) },
            { MobileViews.SelectWorkOrder, new MobileViewConfig(null, typeof(SelectWorkOrderActivity)) },
            { MobileViews.FillWithWorkOrderEnterAssets, new MobileViewConfig(null, typeof(FillWithWorkOrderEnterAssetsActivity)) },
            { MobileViews.ReviewWorkOrderAssets, new MobileViewConfig(null, typeof(ReviewWorkOrderAssetsActivity)) },
            { MobileViews.CollectMeasurement, new MobileViewConfig(ShowFragment<CollectMeasurementFragment>, null) },
            { MobileViews.FillConfirmation, new MobileViewConfig(null, typeof(FillConfirmationActivity)) },
            { MobileViews.SetExpirationDate, new MobileViewConfig(ShowFragment<SetExpirationDateFragment>, null) },
            { MobileViews.VendorReceiveConfirmation, new MobileViewConfig(null, typeof(VendorReceiveConfirmationActivity)) },
            { MobileViews.VendorReceiveEnterAssetsOnline, new MobileViewConfig(null, typeof(VendorReceiveEnterAssetsOnlineActivity)) },
            { MobileViews.VendorReceiveEnterAssetsAndGenerateProductCode, new MobileViewConfig(null, typeof(VendorReceiveEnterAssetsAndGenerateProductCodeActivity)) },
            { MobileViews.VendorReceiveEnterDetails, new MobileViewConfig(null, typeof(VendorReceiveEnterDetailsActivity)) },
            { MobileViews.SecondaryCollectBarcodeAndSerial, new MobileViewConfig(null, typeof(SecondaryCollectBarcodeAndSerialActivity)) },
            { MobileViews.IdentifyLot, new MobileViewConfig(null, typeof(IdentifyLotActivity)) },
            { MobileViews.PrintLotLabels, new MobileViewConfig(null, typeof(PrintLotLabelsActivity)) },
            { MobileViews.SelectLotLabelReprintReason, new MobileViewConfig(null, typeof(SelectLotLabelReprintReasonActivity)) },
            { MobileViews.IdentifyFillRecord, new MobileViewConfig(null, typeof(IdentifyFillRecordActivity)) },
            { MobileViews.PrintAllLotLabels, new MobileViewConfig(null, typeof(PrintAllLotLabelsActivity)) },
            { MobileViews.ViewZpl, new MobileViewConfig(null, typeof(ViewZplActivity)) },
            { MobileViews.SelectProductLot, new MobileViewConfig(null, typeof(SelectProductLotActivity)) },
            { MobileViews.ReviewProductLotDetails, new MobileViewConfig(null, typeof(ReviewProductLotDetailsActivity)) },
            { MobileViews.EnterLotQuantity, new MobileViewConfig(null, typeof(EnterLotQuantityActivity)) },
            { MobileViews.ConfirmOverCapacity, new MobileViewConfig(null, typeof(ConfirmOverCapacityActivity)) },
            { MobileViews.EnterLotNumberForSort, new MobileViewConfig(null, typeof(EnterLotNumberForSortActivity)) },
            { MobileViews.EnterLotNumberForSortContainer, new MobileViewConfig(null, typeof(EnterLotNumberForSortActivity)) },
            { MobileViews.EnterLotNumber, new MobileViewConfig(null, typeof(EnterLotNumberActivity)) },
            { MobileViews.CollectLotNumber, new MobileViewConfig(ShowFragment<CollectLotNumberFragment>, null) },
            { MobileViews.EnterProductCodeLotNumbers, new MobileViewConfig(null, typeof(EnterProductCodeLotNumbersActivity)) },
            { MobileViews.SelectLot, new MobileViewConfig(null, typeof(SelectLotActivity)) },

            // D. Maintenance, audits, analysis, materials and dynamic forms
            { MobileViews.SelectMaintenanceType, new MobileViewConfig(null, typeof(SelectMaintenanceTypeActivity)) },
            { MobileViews.MaintenanceConfirmation, new MobileViewConfig(null, typeof(MaintenanceConfirmationActivity)) },
            { MobileViews.MaintenanceIntakeDetails, new MobileViewConfig(null, typeof(MaintenanceIntakeDetailsActivity)) },
            { MobileViews.SelectServiceItems, new MobileViewConfig(null, typeof(SelectServiceItemsActivity)) },
            { MobileViews.MaintenanceWorkOrderSelectTripOrder, new MobileViewConfig(null, typeof(MaintenanceWorkOrderSelectTripOrderActivity)) },
            { MobileViews.MaintenanceWorkOrderConfirm, new MobileViewConfig(null, typeof(MaintenanceWorkOrderConfirmActivity)) },
            { MobileViews.SelectMaintenanceProduct, new MobileViewConfig(null, typeof(SelectMaintenanceProductActivity)) },
            { MobileViews.AddNewMaintenanceServiceItem, new MobileViewConfig(null, typeof(AddNewMaintenanceServiceItemActivity)) },
            { MobileViews.EditMaintenanceServiceItem, new MobileViewConfig(null, typeof(EditMaintenanceServiceItemActivity)) },
            { MobileViews.MaintenanceEnterCustomAssetInfo, new MobileViewConfig(null, typeof(MaintenanceEnterCustomAssetInfoActivity)) },
            { MobileViews.MaintenanceWorkOrderEnterQuantity, new MobileViewConfig(null, typeof(MaintenanceWorkOrderEnterQuantityActivity)) },
            { MobileViews.MaintenanceEnterOrderInfo, new MobileViewConfig(null, typeof(MaintenanceEnterOrderInfoActivity)) },
            { MobileViews.SelectSubActions, new MobileViewConfig(null, typeof(SelectSubActionsActivity)) },
            { MobileViews.EditSubActionGroup, new MobileViewConfig(null, typeof(EditSubActionGroupActivity)) },
            { MobileViews.ReviewWorkOrderPriorities, new MobileViewConfig(null, typeof(ReviewWorkOrderPrioritiesActivity)) },
            { MobileViews.EnterServiceItemDetails, new MobileViewConfig(null, typeof(EnterServiceItemDetailsActivity)) },
            { MobileViews.EditAuditHolders, new MobileViewConfig(null, typeof(EditAuditHoldersActivity)) },
            { MobileViews.SelectDepartment, new MobileViewConfig(null, typeof(SelectDepartmentActivity)) },
            { MobileViews.ReviewAuditLineItemAssets, new MobileViewConfig(null, typeof(ReviewAuditLineItemAssetsActivity)) },
            { MobileViews.ReviewCustomerAuditLineItemAssets, new MobileViewConfig(null, typeof(ReviewCustomerAuditLineItemAssetsActivity)) },
            { MobileViews.CustomerAuditEnterName, new MobileViewConfig(null, typeof(CustomerAuditEnterNameActivity)) },
            { MobileViews.CustomerAuditCollectSignature, new MobileViewConfig(null, typeof(CustomerAuditCollectSignatureActivity)) },
            { MobileViews.AnalysisLotNumberAndMethod, new MobileViewConfig(null, typeof(AnalysisLotNumberAndMethodActivity)) },
            { MobileViews.AnalysisSummary, new MobileViewConfig(null, typeof(AnalysisSummaryActivity)) },
            { MobileViews.AnalysisDetails, new MobileViewConfig(null, typeof(AnalysisDetailsActivity)) },
            { MobileViews.AnalysisSignature, new MobileViewConfig(null, typeof(AnalysisSignatureActivity)) },
            { MobileViews.DynamicForm, new MobileViewConfig(null, typeof(DynamicFormActivity)) },
            { MobileViews.EnterRecordCorrelationId, new MobileViewConfig(null, typeof(EnterRecordCorrelationIdActivity)) },
            { MobileViews.RecordMaterials, new MobileViewConfig(null, typeof(RecordMaterialsActivity)) },
            { MobileViews.EnterRecordMaterialDetails, new MobileViewConfig(null, typeof(EnterRecordMaterialDetailsActivity)) },
            { MobileViews.SecondaryEnterCustomAssetInfo, new MobileViewConfig(null, typeof(SecondaryMaintenanceEnterCustomAssetInfoActivity)) },

            // E. Entering, scanning and looking up assets
            { MobileViews.ScanAssets, new MobileViewConfig(null, typeof(ScanAssetsActivity)) },
            { MobileViews.ScanAsset, new MobileViewConfig(null, typeof(ScanAssetsActivity)) },
            { MobileViews.ScanSelection, new MobileViewConfig(null, typeof(ScanAssetsActivity)) },
            { MobileViews.SimpleScanAssets, new MobileViewConfig(null, typeof(SimpleScanAssetsActivity)) },
            { MobileViews.ManualAssetEntry, new MobileViewConfig(null, typeof(ManualAssetEntryActivity)) },
            { MobileViews.EnterAssetsManually, new MobileViewConfig(null, typeof(ManualAssetEntryActivity)) },
            { MobileViews.RfidKeyIn, new MobileViewConfig(null, typeof(ManualAssetEntryActivity)) },
            { MobileViews.EnterAssets, new MobileViewConfig(null, typeof(EnterAssetsActivity)) },
            { MobileViews.AddNewViewDetails, new MobileViewConfig(null, typeof(AddNewViewDetailsActivity)) },
            { MobileViews.ScanItems, new MobileViewConfig(null, typeof(ScanItemsActivity)) },
            { MobileViews.CollectBarcodeAndSerial, new MobileViewConfig(null, typeof(CollectBarcodeAndSerialActivity)) },
            { MobileViews.ChooseAsset, new MobileViewConfig(null, typeof(ChooseAssetActivity)) },
            { MobileViews.EnterKeyFields, new MobileViewConfig(null, typeof(EnterKeyFieldsActivity)) },
            { MobileViews.AssetDetails, new MobileViewConfig(AssetDetailsActivity.Open, null) },
            { MobileViews.AddNewEnterCustomAssetInfo, new MobileViewConfig(null, typeof(AddNewEnterCustomAssetInfoActivity)) },
            { MobileViews.EditValves, new MobileViewConfig(null, typeof(EditValvesActivity)) },
            { MobileViews.CollectValveDetails, new MobileViewConfig(null, typeof(CollectValveDetailsActivity)) },
            { MobileViews.CollectBulkTankInfo, new MobileViewConfig(null, typeof(CollectBulkTankInfoActivity)) },
            { MobileViews.AssetSearch, new MobileViewConfig(null, typeof(AssetSearchActivity)) },
            { MobileViews.AssetHistory, new MobileViewConfig(null, typeof(AssetHistoryActivity)) },
            { MobileViews.AssetAlerts, new MobileViewConfig(null, typeof(AssetAlertsActivity)) },
            { MobileViews.AssetContainerItems, new MobileViewConfig(null, typeof(AssetContainerItemsActivity)) },
            { MobileViews.AssetNotes, new MobileViewConfig(ShowFragment<ViewNotesFragment>, null) },
            { MobileViews.PhotoGallery, new MobileViewConfig(null, typeof(PhotoGalleryActivity)) },
            { MobileViews.PhotoGalleryModal, new MobileViewConfig(null, typeof(PhotoGalleryModalActivity)) },
            { MobileViews.EnterNote, new MobileViewConfig(null, typeof(EnterNoteActivity)) },
            { MobileViews.SameAsLastAsset, new MobileViewConfig(null, typeof(SameAsLastAssetActivity)) },
            { MobileViews.BarcodeScanCheck, new MobileViewConfig(null, typeof(BarcodeScanCheckActivity)) },
            { MobileViews.DomainEntry, new MobileViewConfig(null, typeof(DomainEntryActivity)) },
            { MobileViews.EnterContainer, new MobileViewConfig(null, typeof(EnterContainerActivity)) },
            { MobileViews.SelectCustomAssetInfoTypeOption, new MobileViewConfig(null, typeof(SelectCustomAssetInfoTypeOptionActivity)) },
            { MobileViews.SecondaryAddNewCollectBarcodeAndSerial, new MobileViewConfig(null, typeof(SecondaryAddNewCollectBarcodeAndSerialActivity)) },
            { MobileViews.ReplaceBarcodeEnterAsset, new MobileViewConfig(null, typeof(ReplaceBarcodeEnterAssetActivity)) },
            { MobileViews.ReplaceBarcodeEnterNewBarcode, new MobileViewConfig(null, typeof(ReplaceBarcodeEnterNewBarcodeActivity)) },
            { MobileViews.ManualAssetEntryCollectBarcodeAndSerial, new MobileViewConfig(null, typeof(ManualAssetEntryCollectBarcodeAndSerialActivity)) },
            { MobileViews.ManualAssetEntryChooseAsset, new MobileViewConfig(null, typeof(ManualAssetEntryChooseAssetActivity)) },
            { MobileViews.ManualAssetEntryEnterKeyFields, new MobileViewConfig(null, typeof(ManualAssetEntryEnterKeyFieldsActivity)) },

            // F. Choosing holders, locations, products and codes
            { MobileViews.SearchableList, new MobileViewConfig(null, typeof(SearchableListActivity)) },
            { MobileViews.SelectHolder, new MobileViewConfig(null, typeof(SelectHolderActivity)) },
            { MobileViews.SelectPrimaryHolderForCustomerAudit, new MobileViewConfig(null, typeof(SelectHolderActivity)) },
            { MobileViews.SelectFotHolder, new MobileViewConfig(null, typeof(SelectFotHolderActivity)) },
            { MobileViews.SelectOwnerHolder, new MobileViewConfig(null, typeof(SelectOwnedByHolderActivity)) },
            { MobileViews.SelectOwnership, new MobileViewConfig(null, typeof(SelectOwnershipActivity)) },
            { MobileViews.SelectLocation, new MobileViewConfig(null, typeof(SelectLocationActivity)) },
            { MobileViews.SelectLocationOrHolder, new MobileViewConfig(null, typeof(SelectLocationActivity)) },
            { MobileViews.SelectProductCode, new MobileViewConfig(null, typeof(SelectProductCodeActivity)) },
            { MobileViews.SelectAssetProductCode, new MobileViewConfig(null, typeof(SelectAssetProductCodeActivity)) },
            { MobileViews.SecondarySelectAssetFamily, new MobileViewConfig(null, typeof(SecondarySelectAssetFamilyActivity)) },
            { MobileViews.SecondarySelectProductCode, new MobileViewConfig(null, typeof(SecondarySelectProductCodeActivity)) },
            { MobileViews.SelectProduct, new MobileViewConfig(null, typeof(SelectProductActivity)) },
            { MobileViews.SelectReasonCode, new MobileViewConfig(null, typeof(SelectReasonCodeActivity)) },
            { MobileViews.SelectUseState, new MobileViewConfig(null, typeof(SelectUseStateActivity)) },
            { MobileViews.LocateSelectUseState, new MobileViewConfig(null, typeof(SelectUseStateActivity)) },

            // G. Settings, sync, support and printers
            { MobileViews.ActionSync, new MobileViewConfig(ShowFragment<ActionSyncFragment>, null) },
            { MobileViews.UnsyncedRecords, new MobileViewConfig(null, typeof(UnsyncedRecordsActivity)) },
            { MobileViews.AppSettings, new MobileViewConfig(null, typeof(SettingsActivity)) },
            { MobileViews.ConfigureLabelPrinter, new MobileViewConfig(null, typeof(ConfigureLabelPrinterActivity)) },
            { MobileViews.ConfigureReceiptPrinter, new MobileViewConfig(null, typeof(ConfigureReceiptPrinterActivity)) },
            { MobileViews.CollectTcpDeviceAddress, new MobileViewConfig(ShowFragment<CollectTcpDeviceInfoFragment>, null) },
            { MobileViews.ScanPrinters, new MobileViewConfig(ShowFragment<DiscoverBluetoothDevicesFragment>, null) },
            { MobileViews.SelectPrinter, new MobileViewConfig(null, typeof(SelectBluetoothDeviceActivity)) },
            { MobileViews.UserSettings, new MobileViewConfig(null, typeof(UserSettingsActivity)) },
            { MobileViews.DataWedgeSettings, new MobileViewConfig(null, typeof(DataWedgeSettingsActivity)) },
            { MobileViews.RfidSettings, new MobileViewConfig(null, typeof(RfidSettingsActivity)) },
            { MobileViews.CommitLog, new MobileViewConfig(null, typeof(CommitLogActivity)) },
            { MobileViews.SendToSupport, new MobileViewConfig(ShowFragment<SendToSupportFragment>, null) },
        };

        /// <summary>
        /// Steps that several actions share whose screen is the current action's own (the screen that
        /// implements the adapter its controller for that step expects), by action type.
        /// </summary>
        private static readonly Dictionary<(MobileViews View, Type Action), Type> ActionScreens = new Dictionary<(MobileViews, Type), Type>
        {
            // B. Trucks, trips, branch transfers and inventory
            { (MobileViews.EnterAssets, typeof(LoadTruckAction)), typeof(LoadItemsEnterAssetsActivity) },
            { (MobileViews.EnterAssets, typeof(UnloadTruckAction)), typeof(LoadItemsEnterAssetsActivity) },
            { (MobileViews.EnterAssets, typeof(BranchTransferSendAction)), typeof(LoadItemsEnterAssetsActivity) },
            { (MobileViews.EnterAssets, typeof(SortTripAction)), typeof(LoadItemsEnterAssetsActivity) },

            // D. Maintenance, audits, analysis, materials and dynamic forms
            { (MobileViews.EnterAssets, typeof(StandardMaintenanceAction)), typeof(MaintenanceEnterAssetsActivity) },
            { (MobileViews.EnterAssets, typeof(MaintenanceWorkOrderAction)), typeof(MaintenanceWorkOrderEnterAssetsActivity) },
            { (MobileViews.EnterAssets, typeof(CustomerAuditAction)), typeof(AuditEnterAssetsActivity) },
            { (MobileViews.EnterAssets, typeof(PhysicalInventoryAction)), typeof(AuditEnterAssetsActivity) },

            // E. Entering, scanning and looking up assets
            { (MobileViews.EnterAssets, typeof(SortContainerForDeliveryAction)), typeof(SortContainerEnterAssetsActivity) },
            { (MobileViews.EnterAssets, typeof(SortContainerForFillingAction)), typeof(SortContainerEnterAssetsActivity) },
            { (MobileViews.EnterAssets, typeof(SortContainerForInterbranchTransferAction)), typeof(SortContainerEnterAssetsActivity) },
            { (MobileViews.EnterAssets, typeof(SortContainerForMaintenanceAction)), typeof(SortContainerEnterAssetsActivity) },
            { (MobileViews.EnterAssets, typeof(AddContainerAction)), typeof(AddNewEnterAssetsActivity) },
            { (MobileViews.EnterAssets, typeof(ReserveAssetsAction)), typeof(ReserveEnterAssetsActivity) },
        };

        private static readonly List<(SecondaryWorkflow workflow, NavigationData entry, List<Activity> screens)> Workflows =
            new List<(SecondaryWorkflow, NavigationData, List<Activity>)>();

        private static Activity ActivityOf(IAdapter adapter) => adapter switch
        {
            Activity activity => activity,
            AndroidX.Fragment.App.Fragment fragment => fragment.Activity,
            _ => ActivityThread.CurrentActivity
        };

        private static void ShowFragment<TFragment>(BaseActivity parent, MobileViews view, IControllerOptions options, object data)
            where TFragment : DialogFragment, new()
        {
            var fragment = new TFragment { Arguments = new Bundle() };
            fragment.Arguments.PutString(NavigationData.Key, (string)data);
            fragment.Show(parent.SupportFragmentManager, view.ToString());
        }

        /// <summary>
        /// Opens the view and returns what it will hand back when it closes.
        /// </summary>
        private static NavigationData Open(IAdapter from, MobileViews to, IControllerOptions options, object data, SecondaryWorkflow workflow, Type resultType = null)
        {
            var activity = ActivityOf(from);
            var key = NavigationData.Store(options, data, workflow, out var entry);

            if (Views.TryGetValue(to, out var config) && config.ViewAction != null)
            {
                var parent = (BaseActivity)activity;
                parent.DialogResultCallback = entry.SetResult;
                config.ViewAction(parent, to, options, key);
                return entry;
            }

            var activityType = ActionScreens.GetValueOrDefault((to, AppData.CurrentAction?.GetType())) ?? config?.ActivityType ?? SelectItemActivityFor(to, resultType)
                ?? throw new InvalidOperationException($"The app has no screen for {to}.");
            var intent = new Intent(activity, activityType);
            intent.PutExtra(NavigationData.Key, key);
            activity.StartActivity(intent);
            return entry;
        }

        /// <summary>
        /// SelectItem shows the item type that the caller expects back: the app's screen for that
        /// type when it has one, else the general one.
        /// </summary>
        private static Type SelectItemActivityFor(MobileViews view, Type resultType)
        {
            if (view != MobileViews.SelectItem || resultType == null || !resultType.IsGenericType || resultType.GetGenericTypeDefinition() != typeof(SelectItemResult<>))
            {
                return null;
            }

            var general = typeof(SelectItemActivity<>).MakeGenericType(resultType.GetGenericArguments());
            return typeof(AndroidNavigationProvider).Assembly.GetTypes().FirstOrDefault(t => t.BaseType == general) ?? general;
        }

        /// <summary>
        /// Hands on to the next screen: the one that handed on (the splash or login screen) closes, so
        /// back does not return to it.
        /// </summary>
        public void GoTo(IAdapter from, MobileViews to, IControllerOptions options = null, object data = null)
        {
            Open(from, to, options, data, null);
            ActivityOf(from).Finish();
        }

        public void GoToSecondaryView(ISecondaryWorkflowAdapter from, MobileViews to, IControllerOptions options = null, object data = null)
        {
            var workflow = from.Workflow;
            Open(from, to, options, data, workflow);
            Workflows.FirstOrDefault(w => w.workflow == workflow).screens?.Add(ActivityOf(from));
        }

        /// <summary>
        /// Makes the action current and opens its first step.
        /// </summary>
        public void StartAction(IHomeAdapter home, WorkflowStep startingStep, BaseAction action)
        {
            AppData.CurrentAction = action;
            // A dynamic form that comes first needs its form passed along, as WorkflowNavigation's GoTo passes it.
            var options = startingStep.IsDynamicForm
                ? new DynamicFormOptions { ReferenceView = startingStep.ReferenceView, Form = startingStep.DynamicForm, DisplayIndex = startingStep.DynamicForm.DisplayIndex }
                : null;
            Open(home, startingStep.View, options, null, null);
        }

        /// <summary>
        /// Ends the action: its screens close back to home.
        /// </summary>
        public void FinishAction(IActionAdapter actionAdapter)
        {
            AppData.CurrentAction = null;
            var activity = ActivityOf(actionAdapter);
            var intent = new Intent(activity, typeof(HomeActivity));
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            activity.StartActivity(intent);
        }

        public void FinishCurrentActionView(IActionAdapter actionAdapter)
        {
            ActivityOf(actionAdapter).Finish();
        }

        public Task ShowModalAsync(IAdapter from, MobileViews to, IControllerOptions options = null, object data = null, bool skipParentRefresh = false)
        {
            return Open(from, to, options, data, null).Result;
        }

        public async Task<TResult> ShowModalAsync<TResult>(IAdapter from, MobileViews to, IControllerOptions options = null, object data = null, bool skipParentRefresh = false)
        {
            var result = await Open(from, to, options, data, null, typeof(TResult)).Result;
            return result is TResult typed ? typed : default;
        }

        public void ShowModal(IAdapter from, MobileViews to, IControllerOptions options = null, object data = null)
        {
            Open(from, to, options, data, null);
        }

        public void OpenHyperlink(IAdapter adapter, string url)
        {
            ActivityOf(adapter).StartActivity(new Intent(Intent.ActionView, Uri.Parse(url)));
        }

        public void OpenEmail(IAdapter adapter, string url)
        {
            ActivityOf(adapter).StartActivity(new Intent(Intent.ActionSendto, Uri.Parse(url)));
        }

        public void OpenImage(IAdapter adapter, string path)
        {
            var activity = ActivityOf(adapter);
            var intent = new Intent(Intent.ActionView);
            intent.SetData(ApplicationFileProvider.GetContentUriFor(activity, path));
            intent.SetType("image/*");
            activity.StartActivity(intent);
        }

        /// <summary>
        /// Signs out: the session ends on the device (SessionManager), every screen closes and the
        /// login screen opens.
        /// </summary>
        public async Task Logout(IControllerOptions options = null)
        {
            await IoC.Resolve<SessionManager>().Logout();
            var activity = ActivityThread.CurrentActivity;
            Open((IAdapter)activity, MobileViews.Login, options, null, null);
            foreach (var screen in ActivityThread.Activities)
            {
                screen.Finish();
            }
        }

        /// <summary>
        /// Opens the workflow's first view; the task completes with the workflow's result.
        /// </summary>
        public async Task<TResult> StartSecondaryWorkflow<TResult>(IAdapter parent, SecondaryWorkflowType workflowType, IControllerOptions options = null, object data = null)
        {
            var workflow = IoC.Resolve<IWorkflowRepository>().GetSecondaryWorkflow(workflowType, options, data);
            workflow.CurrentView = workflow.Views.First(workflow.IsViewValid);

            var entry = Open(parent, workflow.CurrentView, options, data, workflow);
            Workflows.Add((workflow, entry, new List<Activity>()));
            AppData.CurrentSecondaryWorkflow = workflow;

            var result = await entry.Result;
            return result is TResult typed ? typed : default;
        }

        /// <summary>
        /// Closes all the workflow's screens and hands its result to the screen that started it.
        /// </summary>
        public void FinishSecondaryWorkflow(ISecondaryWorkflowAdapter adapter, object result)
        {
            var current = ActivityOf(adapter);
            var workflow = Workflows.FirstOrDefault(w => w.workflow == adapter.Workflow);
            if (workflow.entry != null)
            {
                Workflows.Remove(workflow);
                AppData.CurrentSecondaryWorkflow = null;
                workflow.entry.SetResult(result);
                foreach (var screen in workflow.screens)
                {
                    screen.Finish();
                }
            }

            current.Finish();
        }
    }
}
