namespace TelviNix.Mobile.Infrastructure.Interfaces
{
    /// <summary>
    /// The screens that the navigation provider can show; workflow steps, dynamic form rules and
    /// the workflow JSON name them.
    /// </summary>
    public enum MobileViews
    {
        ActionSync,
        AmendTruckInventory,
        AnalysisSignature,
        AppSettings,
        AssetAlerts,
        AssetContainerItems,
        AssetDetails,
        AssetHistory,
        AssetNotes,
        BarcodeScanCheck,
        BranchTransferItemsNotMatching,
        BranchTransferSendReviewItems,
        ChooseAsset,
        ChooseShipOrReturn,
        ChooseTransferOrReturn,
        CollectBarcodeAndSerial,
        CollectBulkDeliveryDetails,
        CollectBulkDeliveryDetailsView,
        CollectLotNumber,
        CollectMeasurement,
        CollectSignature,
        CollectTcpDeviceAddress,
        CommitLog,
        ConfigureLabelPrinter,
        ConfigureReceiptPrinter,
        ConfirmActionTransfer,
        ConfirmOverCapacity,
        CreateOrderManualAssetEntry,
        CreateOrderScan,
        DataWedgeSettings,
        DeliveryClassificationDetails,
        DeliveryEnterOrderInfo,
        DeliveryEnterQuantity,
        DeliveryManualAssetEntry,
        DeliveryReviewItems,
        DeliveryScan,
        DeliverySelectNotScannedLineItem,
        DomainEntry,
        DynamicForm,
        EnterAssets,
        EnterAssetsManually,
        EnterDeliveryServiceItemDetails,
        EnterKeyFields,
        EnterLotNumber,
        EnterLotNumberForSort,
        EnterLotNumberForSortContainer,
        EnterLotQuantity,
        EnterNotScannedVolume,
        EnterNote,
        EnterProductCodeLotNumbers,
        EnterRecordCorrelationId,
        EnterReprintReasonDetails,
        EnterServiceItemDetails,
        EnterText,
        ExecutePrintJob,
        HardwareScanSimulator,
        Home,
        LoadTruckReviewItems,
        Login,
        MaintenanceEnterCustomAssetInfo,
        MaintenanceEnterOrderInfo,
        ManualAssetEntry,
        ManualAssetEntryChooseAsset,
        ManualAssetEntryEnterKeyFields,
        OrderNotes,
        PasswordEntry,
        PhotoGallery,
        PhotoGalleryModal,
        PrintMultipleReceipts,
        PublishEmailReceipt,
        PublishReceipt,
        PublishTruckManifest,
        RecordMaterials,
        ReviewAuditLineItemAssets,
        ReviewCustomerAuditLineItemAssets,
        ReviewEnteredItems,
        ReviewWorkOrderPriorities,
        RfidKeyIn,
        RfidSettings,
        SameAsLastAsset,
        ScanAsset,
        ScanAssets,
        ScanItems,
        ScanPrinters,
        ScanSelection,
        SearchableList,
        SecondaryEnterCustomAssetInfo,
        SecondaryMaintenanceEnterCustomAssetInfo,
        SecondarySelectAssetFamily,
        SecondarySelectOwnedByHolder,
        SecondarySelectProductCode,
        SelectAmendItemDetails,
        SelectAssetProductCode,
        SelectAssetProductCodeForDelivery,
        SelectCurrency,
        SelectDeliveries,
        SelectDepartment,
        SelectFotHolder,
        SelectHolder,
        SelectItem,
        SelectLineItem,
        SelectLocation,
        SelectMaintenanceType,
        SelectNsHgProductCodeForDelivery,
        SelectOrderItemDetails,
        SelectOwnerHolder,
        SelectOwnership,
        SelectPrinter,
        SelectProductCode,
        SelectProductCodeForAsset,
        SelectProductForLoad,
        SelectProductQuantity,
        SelectReasonCode,
        SelectUnitOfMeasure,
        SelectUnsignedRecords,
        SelectUseState,
        SendToSupport,
        SetExpirationDate,
        SimpleScanAssets,
        SortTripReviewItems,
        TruckLoadInventoryDetails,
        UnsyncedRecords,
        UserSettings,
        VendorReceiveEnterAssetsAndGenerateProductCode,
        VendorReceiveEnterAssetsOnline,
        ViewNotes,
        ViewZpl,

        // Action steps that only their controllers name (the view is the controller's name without
        // "Controller"; one view where several actions' controllers share an adapter, as EnterAssets):
        // the workflow configuration (Assets/WorkflowConfig.json) goes through them.
        AddNewEnterCustomAssetInfo,
        AnalysisSummary,
        AssetSearch,
        BranchTransferSelectTripOrder,
        CollectBulkTankInfo,
        CreateOrderDetails,
        CreateOrderItems,
        CreateOrderSelectType,
        CustomerAuditCollectSignature,
        CustomerAuditEnterName,
        DeliveryConfirm,
        DeliveryItemsNotMatching,
        DeliveryList,
        DeliverySignature,
        EditAuditHolders,
        EditValves,
        EnterContainer,
        FillConfirmation,
        FillEnterRackInfo,
        IdentifyFillRecord,
        IdentifyLot,
        LoadTruckSelectTrip,
        LoadTruckTripLineItems,
        LocateSelectUseState,
        MaintenanceConfirmation,
        MaintenanceIntakeDetails,
        MaintenanceWorkOrderConfirm,
        MaintenanceWorkOrderSelectTripOrder,
        PhysicalInventoryDetails,
        PrintAllLotLabels,
        PrintLotLabels,
        ReplaceBarcodeEnterAsset,
        ReplaceBarcodeEnterNewBarcode,
        ReserveAssetsSelectOrder,
        ReviewPaymentTotals,
        ReviewProductLotDetails,
        ReviewStandardDelivery,
        SelectCustomAssetInfoTypeOption,
        SelectOrder,
        SelectPrimaryHolderForCustomerAudit,
        SelectProductLot,
        SelectRecentPayments,
        SelectWorkOrder,
        SortTripItemsNotMatching,
        SortTripSelectTrip,
        TruckLoadInventorySummary,
        UnloadTripTruckSelectTruck,
        VendorReceiveConfirmation,

        // Views of the secondary workflows (Assets/SecondaryWorkflowConfig.json) that only their
        // controllers or adapters name.
        AddNewMaintenanceServiceItem,
        AmendInventoryEnterQuantity,
        AnalysisDetails,
        CollectMissingProperties,
        CollectValveDetails,
        EditMaintenanceServiceItem,
        EnterRecordMaterialDetails,
        MaintenanceWorkOrderEnterQuantity,
        ManualAssetEntryCollectBarcodeAndSerial,
        SecondaryAddNewCollectBarcodeAndSerial,
        SelectLotLabelReprintReason,
        SelectMaintenanceProduct,
        SelectProduct,

        // The step of signing several unsigned deliveries at once, that only its adapter names.
        ConfirmUnsignedRecords,

        // The analysis's lot number and method step, that only its adapter names.
        AnalysisLotNumberAndMethod,

        // The lot label printing's step of choosing the lot from a filtered list, that only its controller names.
        SelectLot,

        // The order creation's step of choosing the customer or the branch location the order goes to
        // (SelectLocationOrHolderController).
        SelectLocationOrHolder,

        // A delivery's payments step (EnterPaymentsController) and the modal of one payment
        // (EnterPaymentDetailsController).
        EnterPayments,
        EnterPaymentDetails,

        // Standard maintenance's step of choosing the sub-actions done (SelectSubActionsController), and the
        // modal that ticks a group's sub-actions (EditSubActionGroupController).
        SelectSubActions,
        EditSubActionGroup,
        // The vendor receipt's details step (VendorReceiveEnterDetailsController), and the barcode and serial number
        // of an unknown asset that CollectUnknownAssetInfo collects (SecondaryCollectBarcodeAndSerialController).
        VendorReceiveEnterDetails,
        SecondaryCollectBarcodeAndSerial,

        // The delivery's steps of requesting a guide number for its returned assets and waiting for it
        // (RequestGuideNumberForReturnedAssetsController, AwaitRequestedGuideNumberResponseController).
        RequestGuideNumberForReturnedAssets,
        AwaitRequestedGuideNumberResponse,

        // The loads' quantity step (EnterProductQuantityForLoadController).
        EnterProductQuantityForLoad,

        // Maintenance intake's step of choosing the service items asked for (SelectServiceItemsController).
        SelectServiceItems,

        // The items entered by an add-new-item action, with their ownership and product code (AddNewViewDetailsController).
        AddNewViewDetails,

        // The rack fill's step of entering assets against the chosen work orders
        // (FillWithWorkOrderEnterAssetsController), and the modal of one line's assets
        // (ReviewWorkOrderAssetsController).
        FillWithWorkOrderEnterAssets,
        ReviewWorkOrderAssets,

        // The paperless delivery's entry step: the order's lines and the assets classified onto them
        // (DeliveryEnterAssetsController).
        DeliveryEnterAssets,

        // The paperless delivery entry step's modals of the order's details and of a common carrier
        // (OrderDetailsController, EnterCommonCarrierDetailsController), and the steps of its complaint
        // workflow (DeliveryComplaintEnterAssetsController, DeliveryComplaintSelectReasonController).
        OrderDetails,
        EnterCommonCarrierDetails,
        DeliveryComplaintEnterAssets,
        DeliveryComplaintSelectReason,
    }
}
