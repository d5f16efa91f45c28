namespace TelviNix.Mobile.Localization {
    public partial class LocalizableStrings {
        
        public static string CrashRecoveredMessage {
            get {
                return ResourceManager.GetString("CrashRecoveredMessage", resourceCulture);
            }
        }
        
        public static string CreateOrderSelectTypeHeader {
            get {
                return ResourceManager.GetString("CreateOrderSelectTypeHeader", resourceCulture);
            }
        }
        
        public static string CustomAssetInfoOptionsServiceFailureMessage {
            get {
                return ResourceManager.GetString("CustomAssetInfoOptionsServiceFailureMessage", resourceCulture);
            }
        }
        
        public static string CustomerAuditNotScannedQuantityX0 {
            get {
                return ResourceManager.GetString("CustomerAuditNotScannedQuantityX0", resourceCulture);
            }
        }
        
        public static string CustomerAuditStatusRetrievalErrorTitle {
            get {
                return ResourceManager.GetString("CustomerAuditStatusRetrievalErrorTitle", resourceCulture);
            }
        }
        
        public static string CustomerAuditUnrecognizedProductsWarning {
            get {
                return ResourceManager.GetString("CustomerAuditUnrecognizedProductsWarning", resourceCulture);
            }
        }
        
        public static string CustomerChangedTitle {
            get {
                return ResourceManager.GetString("CustomerChangedTitle", resourceCulture);
            }
        }
        
        public static string CustomerNoPrimaryServicingLocation {
            get {
                return ResourceManager.GetString("CustomerNoPrimaryServicingLocation", resourceCulture);
            }
        }
        
        public static string CustomerNotFound {
            get {
                return ResourceManager.GetString("CustomerNotFound", resourceCulture);
            }
        }
        
        public static string CylinderUnitOfMeasureAbbreviation {
            get {
                return ResourceManager.GetString("CylinderUnitOfMeasureAbbreviation", resourceCulture);
            }
        }
        
        public static string DatabaseSyncTitle {
            get {
                return ResourceManager.GetString("DatabaseSyncTitle", resourceCulture);
            }
        }
        
        public static string DateCannotBeInFuture {
            get {
                return ResourceManager.GetString("DateCannotBeInFuture", resourceCulture);
            }
        }
        
        public static string DateEntryGenericLabel {
            get {
                return ResourceManager.GetString("DateEntryGenericLabel", resourceCulture);
            }
        }
        
        public static string DateEntryGreaterThanMessage {
            get {
                return ResourceManager.GetString("DateEntryGreaterThanMessage", resourceCulture);
            }
        }
        
        public static string DateEntryLessThanMessage {
            get {
                return ResourceManager.GetString("DateEntryLessThanMessage", resourceCulture);
            }
        }
        
        public static string DateMustBeOnOrAfter {
            get {
                return ResourceManager.GetString("DateMustBeOnOrAfter", resourceCulture);
            }
        }
        
        public static string DatePickerCancelLabel {
            get {
                return ResourceManager.GetString("DatePickerCancelLabel", resourceCulture);
            }
        }
        
        public static string DatePickerNoDateLabel {
            get {
                return ResourceManager.GetString("DatePickerNoDateLabel", resourceCulture);
            }
        }
        
        public static string DatePickerSetLabel {
            get {
                return ResourceManager.GetString("DatePickerSetLabel", resourceCulture);
            }
        }
        
        public static string DateRequiredMessage {
            get {
                return ResourceManager.GetString("DateRequiredMessage", resourceCulture);
            }
        }
        
        public static string DebugMenuItemCrash {
            get {
                return ResourceManager.GetString("DebugMenuItemCrash", resourceCulture);
            }
        }
        
        public static string DebugMenuItemDynamicFormDebug {
            get {
                return ResourceManager.GetString("DebugMenuItemDynamicFormDebug", resourceCulture);
            }
        }
        
        public static string DebugMenuItemSendLog {
            get {
                return ResourceManager.GetString("DebugMenuItemSendLog", resourceCulture);
            }
        }
        
        public static string DebugMenuItemSimulateLotLabelPrinting {
            get {
                return ResourceManager.GetString("DebugMenuItemSimulateLotLabelPrinting", resourceCulture);
            }
        }
        
        public static string DebugMenuTitle {
            get {
                return ResourceManager.GetString("DebugMenuTitle", resourceCulture);
            }
        }
        
        public static string DefaultActionNameAddBulkTank {
            get {
                return ResourceManager.GetString("DefaultActionNameAddBulkTank", resourceCulture);
            }
        }
        
        public static string DefaultActionNameAddNew {
            get {
                return ResourceManager.GetString("DefaultActionNameAddNew", resourceCulture);
            }
        }
        
        public static string DefaultEmailReceiptTo {
            get {
                return ResourceManager.GetString("DefaultEmailReceiptTo", resourceCulture);
            }
        }
        
        public static string DefaultProgressIndicatorMessage {
            get {
                return ResourceManager.GetString("DefaultProgressIndicatorMessage", resourceCulture);
            }
        }
        
        public static string DefaultProgressIndicatorTitle {
            get {
                return ResourceManager.GetString("DefaultProgressIndicatorTitle", resourceCulture);
            }
        }
        
        public static string DefaultRfidPowerPercentageLabel {
            get {
                return ResourceManager.GetString("DefaultRfidPowerPercentageLabel", resourceCulture);
            }
        }
        
        public static string DefaultSortActionName {
            get {
                return ResourceManager.GetString("DefaultSortActionName", resourceCulture);
            }
        }
        
        public static string DeleteMenuLabel {
            get {
                return ResourceManager.GetString("DeleteMenuLabel", resourceCulture);
            }
        }
        
        public static string DeliveredQuantity {
            get {
                return ResourceManager.GetString("DeliveredQuantity", resourceCulture);
            }
        }
        
        public static string DeliverEnterQuantityFullReturnInstructions {
            get {
                return ResourceManager.GetString("DeliverEnterQuantityFullReturnInstructions", resourceCulture);
            }
        }
        
        public static string DeliverEnterQuantityNotScannedConfirmChangeFullProductCodeMessage {
            get {
                return ResourceManager.GetString("DeliverEnterQuantityNotScannedConfirmChangeFullProductCodeMessage", resourceCulture);
            }
        }
        
        public static string DeliverEnterQuantityNotScannedConfirmFullProductCodeChangedTitle {
            get {
                return ResourceManager.GetString("DeliverEnterQuantityNotScannedConfirmFullProductCodeChangedTitle", resourceCulture);
            }
        }
        
        public static string DeliverEnterQuantityNotScannedInstruction {
            get {
                return ResourceManager.GetString("DeliverEnterQuantityNotScannedInstruction", resourceCulture);
            }
        }
        
        public static string DeliverEnterQuantityNotScannedKeepOldProductCodeOption {
            get {
                return ResourceManager.GetString("DeliverEnterQuantityNotScannedKeepOldProductCodeOption", resourceCulture);
            }
        }
        
        public static string DeliverEnterQuantityNotScannedReturnOnlyInstruction {
            get {
                return ResourceManager.GetString("DeliverEnterQuantityNotScannedReturnOnlyInstruction", resourceCulture);
            }
        }
        
        public static string DeliverEnterQuantityNotScannedReturnOnlyMultipleFullProductCodeInstructions {
            get {
                return ResourceManager.GetString("DeliverEnterQuantityNotScannedReturnOnlyMultipleFullProductCodeInstructions", resourceCulture);
            }
        }
        
        public static string DeliverEnterQuantityNotScannedShipOnlyInstruction {
            get {
                return ResourceManager.GetString("DeliverEnterQuantityNotScannedShipOnlyInstruction", resourceCulture);
            }
        }
        
        public static string DeliverEnterQuantityNotScannedUseNewProductCodeOption {
            get {
                return ResourceManager.GetString("DeliverEnterQuantityNotScannedUseNewProductCodeOption", resourceCulture);
            }
        }
        
        public static string DeliverHardGoods {
            get {
                return ResourceManager.GetString("DeliverHardGoods", resourceCulture);
            }
        }
        
        public static string DeliverHardGoodsTitle {
            get {
                return ResourceManager.GetString("DeliverHardGoodsTitle", resourceCulture);
            }
        }
        
        public static string DeliverLater {
            get {
                return ResourceManager.GetString("DeliverLater", resourceCulture);
            }
        }
        
        public static string DeliverNotScannedsTitle {
            get {
                return ResourceManager.GetString("DeliverNotScannedsTitle", resourceCulture);
            }
        }
        
        public static string DeliveryComplaintSelectReasonInstructions {
            get {
                return ResourceManager.GetString("DeliveryComplaintSelectReasonInstructions", resourceCulture);
            }
        }
        
        public static string DeliveryCounter {
            get {
                return ResourceManager.GetString("DeliveryCounter", resourceCulture);
            }
        }
        
        public static string DeliveryIncludesBulkTanksX0X1 {
            get {
                return ResourceManager.GetString("DeliveryIncludesBulkTanksX0X1", resourceCulture);
            }
        }
        
        public static string DeliveryInfoScanInstruction {
            get {
                return ResourceManager.GetString("DeliveryInfoScanInstruction", resourceCulture);
            }
        }
        
        public static string DeliveryInfoScanInstructionCustomerAndTruck {
            get {
                return ResourceManager.GetString("DeliveryInfoScanInstructionCustomerAndTruck", resourceCulture);
            }
        }
        
        public static string DeliveryInfoScanInstructionCustomerDeliveryNumberTrip {
            get {
                return ResourceManager.GetString("DeliveryInfoScanInstructionCustomerDeliveryNumberTrip", resourceCulture);
            }
        }
        
        public static string DeliveryInfoScanInstructionCustomerDeliveryNumberTruckTrip {
            get {
                return ResourceManager.GetString("DeliveryInfoScanInstructionCustomerDeliveryNumberTruckTrip", resourceCulture);
            }
        }
        
        public static string DeliveryInfoScanInstructionCustomerOnly {
            get {
                return ResourceManager.GetString("DeliveryInfoScanInstructionCustomerOnly", resourceCulture);
            }
        }
        
        public static string DeliveryInfoScanInstructionCustomerTrip {
            get {
                return ResourceManager.GetString("DeliveryInfoScanInstructionCustomerTrip", resourceCulture);
            }
        }
        
        public static string DeliveryInfoScanInstructionCustomerTruckTrip {
            get {
                return ResourceManager.GetString("DeliveryInfoScanInstructionCustomerTruckTrip", resourceCulture);
            }
        }
        
        public static string DeliveryInfoScanInstructionWithTruck {
            get {
                return ResourceManager.GetString("DeliveryInfoScanInstructionWithTruck", resourceCulture);
            }
        }
        
        public static string DeliveryInfoTruck {
            get {
                return ResourceManager.GetString("DeliveryInfoTruck", resourceCulture);
            }
        }
        
        public static string DeliveryListItem {
            get {
                return ResourceManager.GetString("DeliveryListItem", resourceCulture);
            }
        }
        
        public static string DeliveryListReturn {
            get {
                return ResourceManager.GetString("DeliveryListReturn", resourceCulture);
            }
        }
        
        public static string DeliveryListShip {
            get {
                return ResourceManager.GetString("DeliveryListShip", resourceCulture);
            }
        }
        
        public static string DeliveryListTotal {
            get {
                return ResourceManager.GetString("DeliveryListTotal", resourceCulture);
            }
        }
        
        public static string DeliveryNotAllHardGoodsDelivery {
            get {
                return ResourceManager.GetString("DeliveryNotAllHardGoodsDelivery", resourceCulture);
            }
        }
        
        public static string DeliveryNumberNotFound {
            get {
                return ResourceManager.GetString("DeliveryNumberNotFound", resourceCulture);
            }
        }
        
        public static string DeliveryPrerequisitesNotMetErrorMessage {
            get {
                return ResourceManager.GetString("DeliveryPrerequisitesNotMetErrorMessage", resourceCulture);
            }
        }
        
        public static string DeliveryPrerequisitesNotMetNonTruckDriverErrorMessage {
            get {
                return ResourceManager.GetString("DeliveryPrerequisitesNotMetNonTruckDriverErrorMessage", resourceCulture);
            }
        }
        
        public static string DestroyedQuantity {
            get {
                return ResourceManager.GetString("DestroyedQuantity", resourceCulture);
            }
        }
        
        public static string DetailNotScannedAssets {
            get {
                return ResourceManager.GetString("DetailNotScannedAssets", resourceCulture);
            }
        }
        
        public static string DeviceIdentifier {
            get {
                return ResourceManager.GetString("DeviceIdentifier", resourceCulture);
            }
        }
        
        public static string DeviceInvoicesLowErrorMessage {
            get {
                return ResourceManager.GetString("DeviceInvoicesLowErrorMessage", resourceCulture);
            }
        }
        
        public static string DeviceOfflineTitle {
            get {
                return ResourceManager.GetString("DeviceOfflineTitle", resourceCulture);
            }
        }
        
        public static string DeviceOutofInvoicesErrorMessage {
            get {
                return ResourceManager.GetString("DeviceOutofInvoicesErrorMessage", resourceCulture);
            }
        }
        
        public static string DiscardServiceItem {
            get {
                return ResourceManager.GetString("DiscardServiceItem", resourceCulture);
            }
        }
        
        public static string DiscardServiceItemMessage {
            get {
                return ResourceManager.GetString("DiscardServiceItemMessage", resourceCulture);
            }
        }
        
        public static string DiscardServiceItemTitle {
            get {
                return ResourceManager.GetString("DiscardServiceItemTitle", resourceCulture);
            }
        }
        
        public static string Dismiss {
            get {
                return ResourceManager.GetString("Dismiss", resourceCulture);
            }
        }
        
        public static string Done {
            get {
                return ResourceManager.GetString("Done", resourceCulture);
            }
        }
        
        public static string DontAdd {
            get {
                return ResourceManager.GetString("DontAdd", resourceCulture);
            }
        }
        
        public static string DontCancel {
            get {
                return ResourceManager.GetString("DontCancel", resourceCulture);
            }
        }
        
        public static string DontLogout {
            get {
                return ResourceManager.GetString("DontLogout", resourceCulture);
            }
        }
        
        public static string DontRemove {
            get {
                return ResourceManager.GetString("DontRemove", resourceCulture);
            }
        }
        
        public static string DpyMovilAlreadySubmitted {
            get {
                return ResourceManager.GetString("DpyMovilAlreadySubmitted", resourceCulture);
            }
        }
        
        public static string DpyMovilCdcLabel {
            get {
                return ResourceManager.GetString("DpyMovilCdcLabel", resourceCulture);
            }
        }
        
        public static string DpyMovilError {
            get {
                return ResourceManager.GetString("DpyMovilError", resourceCulture);
            }
        }
        
        public static string DpyMovilFailedToRespond {
            get {
                return ResourceManager.GetString("DpyMovilFailedToRespond", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldCarrierFiscalAddress {
            get {
                return ResourceManager.GetString("DpyMovilFieldCarrierFiscalAddress", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldCompanyTaxId {
            get {
                return ResourceManager.GetString("DpyMovilFieldCompanyTaxId", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldDocumentNumber {
            get {
                return ResourceManager.GetString("DpyMovilFieldDocumentNumber", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldDriverAddress {
            get {
                return ResourceManager.GetString("DpyMovilFieldDriverAddress", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldDriverIdCard {
            get {
                return ResourceManager.GetString("DpyMovilFieldDriverIdCard", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldDriverName {
            get {
                return ResourceManager.GetString("DpyMovilFieldDriverName", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldFiscalInterestInfo {
            get {
                return ResourceManager.GetString("DpyMovilFieldFiscalInterestInfo", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldLicensePlate {
            get {
                return ResourceManager.GetString("DpyMovilFieldLicensePlate", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldLineItemCodeX0 {
            get {
                return ResourceManager.GetString("DpyMovilFieldLineItemCodeX0", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldLineItemDescriptionX0 {
            get {
                return ResourceManager.GetString("DpyMovilFieldLineItemDescriptionX0", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldLineItemQuantityX0 {
            get {
                return ResourceManager.GetString("DpyMovilFieldLineItemQuantityX0", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldLineItems {
            get {
                return ResourceManager.GetString("DpyMovilFieldLineItems", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldLineItemUomCodeX0 {
            get {
                return ResourceManager.GetString("DpyMovilFieldLineItemUomCodeX0", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverAddress {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverAddress", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverCityCode {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverCityCode", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverCityName {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverCityName", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverCountryCode {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverCountryCode", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverDepartmentCode {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverDepartmentCode", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverDepartmentName {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverDepartmentName", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverDistrictCode {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverDistrictCode", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverDistrictName {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverDistrictName", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverDocumentType {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverDocumentType", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverHouseNumber {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverHouseNumber", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverLegalName {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverLegalName", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverTaxId {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverTaxId", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverTaxpayerType {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverTaxpayerType", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverTradeName {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverTradeName", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldReceiverType {
            get {
                return ResourceManager.GetString("DpyMovilFieldReceiverType", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldStampNumber {
            get {
                return ResourceManager.GetString("DpyMovilFieldStampNumber", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldStampStartDate {
            get {
                return ResourceManager.GetString("DpyMovilFieldStampStartDate", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldVehicleBrand {
            get {
                return ResourceManager.GetString("DpyMovilFieldVehicleBrand", resourceCulture);
            }
        }
        
        public static string DpyMovilFieldVehicleType {
            get {
                return ResourceManager.GetString("DpyMovilFieldVehicleType", resourceCulture);
            }
        }
        
        public static string DpyMovilGenerateNota {
            get {
                return ResourceManager.GetString("DpyMovilGenerateNota", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelAddress {
            get {
                return ResourceManager.GetString("DpyMovilLabelAddress", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelCarrier {
            get {
                return ResourceManager.GetString("DpyMovilLabelCarrier", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelCarrierFiscalAddress {
            get {
                return ResourceManager.GetString("DpyMovilLabelCarrierFiscalAddress", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelCompanyTaxId {
            get {
                return ResourceManager.GetString("DpyMovilLabelCompanyTaxId", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelDocumentNumber {
            get {
                return ResourceManager.GetString("DpyMovilLabelDocumentNumber", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelDriverIdCard {
            get {
                return ResourceManager.GetString("DpyMovilLabelDriverIdCard", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelDriverName {
            get {
                return ResourceManager.GetString("DpyMovilLabelDriverName", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelFiscalInterestInfo {
            get {
                return ResourceManager.GetString("DpyMovilLabelFiscalInterestInfo", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelLegalName {
            get {
                return ResourceManager.GetString("DpyMovilLabelLegalName", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelLicensePlate {
            get {
                return ResourceManager.GetString("DpyMovilLabelLicensePlate", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelLocation {
            get {
                return ResourceManager.GetString("DpyMovilLabelLocation", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelReceiverTaxId {
            get {
                return ResourceManager.GetString("DpyMovilLabelReceiverTaxId", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelStampNumber {
            get {
                return ResourceManager.GetString("DpyMovilLabelStampNumber", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelStampStartDate {
            get {
                return ResourceManager.GetString("DpyMovilLabelStampStartDate", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelTradeName {
            get {
                return ResourceManager.GetString("DpyMovilLabelTradeName", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelVehicleBrand {
            get {
                return ResourceManager.GetString("DpyMovilLabelVehicleBrand", resourceCulture);
            }
        }
        
        public static string DpyMovilLabelVehicleType {
            get {
                return ResourceManager.GetString("DpyMovilLabelVehicleType", resourceCulture);
            }
        }
        
        public static string DpyMovilMissingFieldX0X1 {
            get {
                return ResourceManager.GetString("DpyMovilMissingFieldX0X1", resourceCulture);
            }
        }
        
        public static string DpyMovilMissingMarker {
            get {
                return ResourceManager.GetString("DpyMovilMissingMarker", resourceCulture);
            }
        }
        
        public static string DpyMovilMissingRequiredFields {
            get {
                return ResourceManager.GetString("DpyMovilMissingRequiredFields", resourceCulture);
            }
        }
        
        public static string DpyMovilNotInstalled {
            get {
                return ResourceManager.GetString("DpyMovilNotInstalled", resourceCulture);
            }
        }
        
        public static string DpyMovilReviewAndSend {
            get {
                return ResourceManager.GetString("DpyMovilReviewAndSend", resourceCulture);
            }
        }
        
        public static string DpyMovilSavedNote {
            get {
                return ResourceManager.GetString("DpyMovilSavedNote", resourceCulture);
            }
        }
        
        public static string DpyMovilSectionDriver {
            get {
                return ResourceManager.GetString("DpyMovilSectionDriver", resourceCulture);
            }
        }
        
        public static string DpyMovilSectionIssuer {
            get {
                return ResourceManager.GetString("DpyMovilSectionIssuer", resourceCulture);
            }
        }
        
        public static string DpyMovilSectionItems {
            get {
                return ResourceManager.GetString("DpyMovilSectionItems", resourceCulture);
            }
        }
        
        public static string DpyMovilSectionReceiver {
            get {
                return ResourceManager.GetString("DpyMovilSectionReceiver", resourceCulture);
            }
        }
        
        public static string DpyMovilSectionTransport {
            get {
                return ResourceManager.GetString("DpyMovilSectionTransport", resourceCulture);
            }
        }
        
        public static string DpyMovilSending {
            get {
                return ResourceManager.GetString("DpyMovilSending", resourceCulture);
            }
        }
        
        public static string DpyMovilSourceCompanySettings {
            get {
                return ResourceManager.GetString("DpyMovilSourceCompanySettings", resourceCulture);
            }
        }
        
        public static string DpyMovilSourceCustomer {
            get {
                return ResourceManager.GetString("DpyMovilSourceCustomer", resourceCulture);
            }
        }
        
        public static string DpyMovilSourceDriver {
            get {
                return ResourceManager.GetString("DpyMovilSourceDriver", resourceCulture);
            }
        }
        
        public static string DpyMovilSourceOrder {
            get {
                return ResourceManager.GetString("DpyMovilSourceOrder", resourceCulture);
            }
        }
        
        public static string DpyMovilSourceProductX0 {
            get {
                return ResourceManager.GetString("DpyMovilSourceProductX0", resourceCulture);
            }
        }
        
        public static string DpyMovilSourceTruck {
            get {
                return ResourceManager.GetString("DpyMovilSourceTruck", resourceCulture);
            }
        }
        
        public static string DpyMovilUnknownError {
            get {
                return ResourceManager.GetString("DpyMovilUnknownError", resourceCulture);
            }
        }
        
        public static string DrawerConfiguration {
            get {
                return ResourceManager.GetString("DrawerConfiguration", resourceCulture);
            }
        }
        
        public static string DrawerDeliverFrom {
            get {
                return ResourceManager.GetString("DrawerDeliverFrom", resourceCulture);
            }
        }
        
        public static string DrawerLabelPrinterSettings {
            get {
                return ResourceManager.GetString("DrawerLabelPrinterSettings", resourceCulture);
            }
        }
        
        public static string DrawerLastSynced {
            get {
                return ResourceManager.GetString("DrawerLastSynced", resourceCulture);
            }
        }
        
        public static string DrawerLocation {
            get {
                return ResourceManager.GetString("DrawerLocation", resourceCulture);
            }
        }
        
        public static string DrawerPrinterSettings {
            get {
                return ResourceManager.GetString("DrawerPrinterSettings", resourceCulture);
            }
        }
        
        public static string DrawerReceiptPrinterSettings {
            get {
                return ResourceManager.GetString("DrawerReceiptPrinterSettings", resourceCulture);
            }
        }
        
        public static string DrawerRecords {
            get {
                return ResourceManager.GetString("DrawerRecords", resourceCulture);
            }
        }
        
        public static string DrawerRoute {
            get {
                return ResourceManager.GetString("DrawerRoute", resourceCulture);
            }
        }
        
        public static string DrawerSettings {
            get {
                return ResourceManager.GetString("DrawerSettings", resourceCulture);
            }
        }
        
        public static string DrawerSignedInAs {
            get {
                return ResourceManager.GetString("DrawerSignedInAs", resourceCulture);
            }
        }
        
        public static string DrawerTruck {
            get {
                return ResourceManager.GetString("DrawerTruck", resourceCulture);
            }
        }
        
        public static string DrawerUnsyncedRecords {
            get {
                return ResourceManager.GetString("DrawerUnsyncedRecords", resourceCulture);
            }
        }
        
        public static string DropdownItemNone {
            get {
                return ResourceManager.GetString("DropdownItemNone", resourceCulture);
            }
        }
        
        public static string DuplicateTempTagError {
            get {
                return ResourceManager.GetString("DuplicateTempTagError", resourceCulture);
            }
        }
        
        public static string DynamicFieldInvalidMessage {
            get {
                return ResourceManager.GetString("DynamicFieldInvalidMessage", resourceCulture);
            }
        }
        
        public static string DynamicFieldRangeMessage {
            get {
                return ResourceManager.GetString("DynamicFieldRangeMessage", resourceCulture);
            }
        }
        
        public static string DynamicFieldRequiredMessage {
            get {
                return ResourceManager.GetString("DynamicFieldRequiredMessage", resourceCulture);
            }
        }
        
        public static string DynamicFormDataBooleanDisplayFalse {
            get {
                return ResourceManager.GetString("DynamicFormDataBooleanDisplayFalse", resourceCulture);
            }
        }
        
        public static string DynamicFormDataBooleanDisplayTrue {
            get {
                return ResourceManager.GetString("DynamicFormDataBooleanDisplayTrue", resourceCulture);
            }
        }
        
        public static string DynamicFormOfflineMessage {
            get {
                return ResourceManager.GetString("DynamicFormOfflineMessage", resourceCulture);
            }
        }
        
        public static string DynamicFormRequiredForSendToMaintenance {
            get {
                return ResourceManager.GetString("DynamicFormRequiredForSendToMaintenance", resourceCulture);
            }
        }
        
        public static string EastShort {
            get {
                return ResourceManager.GetString("EastShort", resourceCulture);
            }
        }
        
        public static string EditAnalysis {
            get {
                return ResourceManager.GetString("EditAnalysis", resourceCulture);
            }
        }
        
        public static string EditAssetChooseAssetInstruction {
            get {
                return ResourceManager.GetString("EditAssetChooseAssetInstruction", resourceCulture);
            }
        }
        
        public static string EditContainerChooseAssetInstruction {
            get {
                return ResourceManager.GetString("EditContainerChooseAssetInstruction", resourceCulture);
            }
        }
        
        public static string EditValvesInstructionsX0 {
            get {
                return ResourceManager.GetString("EditValvesInstructionsX0", resourceCulture);
            }
        }
        
        public static string ElectronicGuideNumberMissingErrorMessageX0 {
            get {
                return ResourceManager.GetString("ElectronicGuideNumberMissingErrorMessageX0", resourceCulture);
            }
        }
        
        public static string ElectronicGuideNumberMissingWarningPromptX0 {
            get {
                return ResourceManager.GetString("ElectronicGuideNumberMissingWarningPromptX0", resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        public static string EmailDeliveryReceipt {
            get {
                return ResourceManager.GetString("EmailDeliveryReceipt", resourceCulture);
            }
        }
        
        public static string EmailIsRequired {
            get {
                return ResourceManager.GetString("EmailIsRequired", resourceCulture);
            }
        }
        
        public static string EmptyBulkTankLineItemSelectedWarning {
            get {
                return ResourceManager.GetString("EmptyBulkTankLineItemSelectedWarning", resourceCulture);
            }
        }
        
        public static string EmptyContainerEnterItemsPrompt {
            get {
                return ResourceManager.GetString("EmptyContainerEnterItemsPrompt", resourceCulture);
            }
        }
        
        public static string EmptyProductCodeLabel {
            get {
                return ResourceManager.GetString("EmptyProductCodeLabel", resourceCulture);
            }
        }
        
        public static string EmptyProductCodeNotFound {
            get {
                return ResourceManager.GetString("EmptyProductCodeNotFound", resourceCulture);
            }
        }
        
        public static string EnableBluetoothToPrintReceiptMessage {
            get {
                return ResourceManager.GetString("EnableBluetoothToPrintReceiptMessage", resourceCulture);
            }
        }
        
        public static string EnableBluetoothTryAgainMessage {
            get {
                return ResourceManager.GetString("EnableBluetoothTryAgainMessage", resourceCulture);
            }
        }
        
        public static string EndVolumeCannotExceedMaxCapacityX0 {
            get {
                return ResourceManager.GetString("EndVolumeCannotExceedMaxCapacityX0", resourceCulture);
            }
        }
        
        public static string EndVolumeMustBeGreaterThanOrEqualToInitialVolume {
            get {
                return ResourceManager.GetString("EndVolumeMustBeGreaterThanOrEqualToInitialVolume", resourceCulture);
            }
        }
    }
}
