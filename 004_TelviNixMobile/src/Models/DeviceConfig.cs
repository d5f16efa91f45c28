/*
 * Holds the settings a device receives as one flat object: close to three hundred auto-properties
 * of flags, strings, numbers, enums and lists, most with no default beyond their type's zero
 * value. A handful of read-only properties marked JsonIgnore derive extra flags and an id list
 * from those settings. They store nothing and are recomputed on every read, so Newtonsoft.Json
 * writes and binds only the stored settings. Changing an input property is all it takes to change
 * a derived result. The class has no methods and does no validation, so callers get back whatever
 * was last assigned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using ServiceStack;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Has no constructor logic. Each property initializer runs per instance before any
    /// deserializer assigns values, so a setting absent from incoming JSON keeps its initializer or
    /// type default, while a present one overwrites it. Newtonsoft.Json binds by property name, so
    /// renaming a property stops it from receiving its stored value.
    /// </summary>
    public class DeviceConfig
    {
        public string AccountingSystemAbbrev { get; set; }
        /// <summary>
        /// This is the raw string behind DisabledDynamicFormActionIds, which parses it with '|' as
        /// the separator. Keep it a string setting and read the parsed ids through that property.
        /// </summary>
        public string ActionIdsToDisableDynamicFormsFor { get; set; }
        public string AdditionalCharactersAllowedInTrackNums { get; set; }
        public bool AddNewDisableValveChecking { get; set; }
        public string AddNewKeyFields { get; set; }
        public string AddNewCustomAssetInfoCollected { get; set; }
        /// <summary>
        /// Like every enum-typed setting here, an unset value is the enum's underlying 0, whichever
        /// member, if any, that happens to be.
        /// </summary>
        public TAMobile7AddNewModes AddNewModeTAMobile7 { get; set; }
        public string ActionsRequiringKnownAssetsTAMobile7 { get; set; }
        public bool AllowDeliveryOfEmptyAssets { get; set; }
        public bool AllowEditAssetDuringSortActions { get; set; }
        public bool AllowEmailingDeliveryReceiptCopies { get; set; }
        public bool AllowEmptyProductCodes { get; set; }
        public bool AllowNextRackOnContainerFill { get; set; }
        public bool AllowPrintingMoreThanMaxLotLabels { get; set; }
        public bool AllowOrderCancellation { get; set; }
        public bool AllowPriceAdjustmentsDuringAdHocDeliveries { get; set; }
        public bool AllowReclassificationDuringSortTrip { get; set; }
        public bool AllowReservationsForPCsNotOnOrder { get; set; }
        public bool AllowSettingAssetFamilyOnEditWhenAssetHasNeverBeenFilled { get; set; }
        public bool AllowSkippingValidationForKeyedInTrackNum { get; set; }
        public bool AllowUpdatingExternallyPickedAssets { get; set; }
        public bool AllowUpdatingExternallyPickedHardGoods { get; set; }
        public bool AllowUserOverride { get; set; }
        public bool AllowUsersToKeyInTrackNumForAddNewBulkTank { get; set; }
        public bool AllowKeyingInOfBarcodeDuringMaintenance { get; set; }
        public bool AllowMaintenanceOnEmptyContainers { get; set; }
        public bool AllowUsersToKeyInTrackNumForReclassifyAction { get; set; }
        public string AppAbbrev { get; set; }
        public bool AmendReasonRequired { get; set; }
        public string AssetFamilyLabelZPL { get; set; }
        public AssetsTreatedAsReturnsOptions AssetsTreatedAsReturnsForPaperlessDelivery { get; set; }
        public bool AssetTypeEqualsProductCode { get; set; }
        public bool AutoConvertFullToEmptyProductCodeDuringReclassify { get; set; }
        public KeypadDefaults BarcodeKeypadDefault { get; set; }
        public bool CanAuditHoldersWithDepartments { get; set; }
        public bool CheckForFutureDeliveriesForSortTrip { get; set; }
        public bool CheckForPressureUnderfill { get; set; }
        public bool ClientDoesNotRequireCustomAssetInfoToGenerateProductCodes { get; set; }
        public bool CollectPaymentsOnTaMobile7 { get; set; }
        public FeatureTristateOptions CollectResolutionCodeForMaintenanceServiceItemsFeature { get; set; }
        public FeatureTristateOptions CollectSerialNumberForServiceItems { get; set; }
        public bool NotesRequiredForServiceItems { get; set; }
        public string CompositeProductCodeCoreProductCodeDescriptionPattern { get; set; }
        public string CompositeProductCodeCoreProductCodeNamePattern { get; set; }
        public string CompositeProductCodeCapacityPattern { get; set; }
        public string CompositeProductCodeUnitOfMeasurePattern { get; set; }
        public string CompositeProductCodeCompanyOwnershipIdentifier { get; set; }
        public string CompositeProductCodeCustomerOwnershipIdentifier { get; set; }
        /// <summary>
        /// Set from the current culture's name when the instance is created, so an object built on
        /// a device whose culture is "fr-FR" starts with "fr-FR". An incoming value replaces it. It
        /// holds a culture name rather than a CultureInfo, which keeps it a plain string in JSON.
        /// </summary>
        public string CompositeProductCodeCapacityParseCulture { get; set; } = CultureInfo.CurrentCulture.Name;
        public string CompoundBarcodePatterns { get; set; }
        public string CompoundProductCodeLotPattern { get; set; }
        public string CompoundProductCodeLotPatternForMaintenance { get; set; }
        public string ContainerProductCodeTemplate { get; set; }
        public string ControlStrValidationPatterns { get; set; }
        public string CustomAssetInfoTypeIdsToRequireDatesInThePast { get; set; }
        public CustomerAuditModes CustomerAuditMode { get; set; }
        public FeatureTristateOptions CustomerAuditOnlineSignatureFeature { get; set; }
        public string CustomInfoTypesRequiredForPodDelivery { get; set; }
        public int DaysInFutureForDefaultPlannedDeliveryDate { get; set; }
        public int DaysInPastTripPricingIsEligibleToSendToDevices { get; set; }
        /// <summary>
        /// Nullable, so null means no minimum date was supplied, which is distinct from
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? DefaultKeyFieldMinimumDate { get; set; }
        public string DefaultLotFormat_v2 { get; set; }
        public bool DeliveryEnableSecondaryAddNew { get; set; }
        public string DeliveryReceiptExpirationDateFormat { get; set; }
        public LineItemSuppressionStrategy DeliveryReceiptLineItemSuppressionStrategy { get; set; }
        public bool DisableDynamicForms { get; set; }
        public bool DisablePartialMatchingOnKeyIdentifiersDuringAddNew { get; set; }
        public bool DisableSecondaryAddNewInCustomerAudit { get; set; }
        public bool DisallowReservingExtraAssets { get; set; }
        public FeatureTristateOptions ElectronicGuideNumbersDeliveryValidationRule { get; set; }
        public DistanceUnitOfMeasures DistanceUnitOfMeasure { get; set; }
        public bool PodDistanceSortingEnabled { get; set; }
        public string EmptyBundleProductCodeTemplate { get; set; }
        public string EmptyCylinderProductCodeTemplate { get; set; }
        public decimal EmptyProductLineNumberDecimalPart { get; set; }
        public bool EnableANRLogging { get; set; }
        public bool EnableAssetLookupOnTAMobile7 { get; set; }
        public bool EnableCountOfContainerAssetsDuringInventory { get; set; }
        public bool EnableRfidScanningOnTAMobile7 { get; set; }
        public bool EnableCrossRefEntryOnAddContainer { get; set; }
        /// <summary>
        /// Has no initializer, like every List property in this class, so it stays null unless
        /// incoming data or a caller assigns one. Readers have to handle null as well as an empty
        /// list.
        /// </summary>
        public List<AssetAlertTypes> EnabledAssetAlertTypes { get; set; }
        public bool EnableDifferenceReasonCodes { get; set; }
        public bool EnableLoadingMoreThanOrderedOnSortTrip { get; set; }
        public bool SkipAssetEmptyProductCodeSwitching { get; set; }
        public bool EnableSerialNumberValidation { get; set; }
        /// <summary>
        /// Together with AddNewKeyFields, this feeds EnableKeyFieldValidation, which needs both
        /// strings to pass HasValue when serial-number validation is off.
        /// </summary>
        public string KeyFieldsToValidate { get; set; }
        public List<ScannerSymbologies> EnabledScannerSymbologiesOverride { get; set; }
        public bool EnableGeolocationOnMobileActions { get; set; }
        public bool EnableHardGoodsTrackingForTruckActions { get; set; }
        public bool EnableHardGoodCompoundScanningDuringMaintenance { get; set; }
        public bool EnableInvoiceRepository { get; set; }
        public bool EnableMaintenanceKeyFieldVerification { get; set; }
        public bool WarnWhenMaintenanceWorkOrderChanges { get; set; }
        public bool EnableNonHolderNSAssetsDuringFill { get; set; }
        public bool EnableNSAssetsOnSort { get; set; }
        public bool EnableOnlineLookupForPaperlessDelivery { get; set; }
        public bool EnablePreTrip { get; set; }
        public bool EnableSelectionOfProductCodeInContainerFill { get; set; }
        public bool EnableServerSidePausingDuringFill { get; set; }
        /// <summary>
        /// SupportsReceiptPrinting requires this flag. When it is false, none of the receipt
        /// templates make that property true.
        /// </summary>
        public bool EnableSmartphoneDeliveryReceiptPrinting { get; set; }
        public bool EnableSmartphonePaymentNotePrinting { get; set; }
        public bool EnableTrackNumRangeValidation { get; set; }
        public TrackNumRangeFormat TrackNumRangeFormat { get; set; }
        public bool EnableTruckLoadUnload { get; set; }
        public bool EnableUnitsOfMeasure { get; set; }
        public bool EnterFillPressurePerProductCode { get; set; }
        public TAMobile7FillActions FillActionTAMobile7 { get; set; }
        public bool FillEnableSecondaryAddNew { get; set; }
        public FillExpirationDateCollection FillExpirationDateCollectionMode { get; set; }
        public string FillRequireLotNumberForCategorySubstrings { get; set; }
        public string FillRequireLotNumberForAssetTypeSubstrings { get; set; }
        public string GenericHidScanWedgeConfiguration { get; set; }
        public bool GenericHidScanWedgeEnabled { get; set; }
        public bool GenerateEmptyProductCodeUsingAssetFamily { get; set; }
        public int HandoffSequence { get; set; }
        public int MaxHardGoodQuantityPrecision { get; set; }
        public FeatureTristateOptions HandoffSignatureFeature { get; set; }
        public FeatureTristateOptions HandoffCollectTripNumber { get; set; }
        public FeatureTristateOptions HandoffCollectTripNumberMaintenanceWorkOrders { get; set; }
        public bool HandoffCollectCarrierFreightChargeAndInvoiceNumber { get; set; }
        public bool HandoffCollectCarrierTrackingInformation { get; set; }
        public string HolderStrValidationPatterns { get; set; }
        /// <summary>
        /// Defaults to 1, as does HoursToStoreTruckInventoryResults, while the payment and
        /// delivered-asset retention hours beside them default to 0. An unset retention therefore
        /// differs across these four settings.
        /// </summary>
        public int HoursToStoreCompletedDeliveries { get; set; } = 1;
        public int HoursToStoreCompletedPayments { get; set; }
        public int HoursToStoreDeliveredAssets { get; set; }
        public int HoursToStoreTruckInventoryResults { get; set; } = 1;
        public string HtmlPrintingDeliveryReceiptTemplate { get; set; }
        public string HtmlPrintingPaymentNotesTemplate { get; set; }
        public string HtmlPrintingRecentPaymentsTemplate { get; set; }
        public bool IncludeCancelledAndDeliveredOrdersOnDevice { get; set; }
        public bool InventoryAllowKeyedInBarcodes { get; set; }
        public bool IsAnalyticInstrumentRequired { get; set; }
        public bool IsAnalyticPrincipleRequired { get; set; }
        public bool IsHardGoodsEnabled { get; set; }
        public bool IsOwnerFlagRequiredForLineItems { get; set; }
        public bool IsPaperlessDeliveryFeatureEnabled { get; set; }
        public bool IsHardGoodsPickedExternally { get; set; }
        public bool IsTrackingAssetVolume { get; set; }
        public bool IsTrackingBulkTanks { get; set; }
        public bool IsUsingElectronicGuideNumbers { get; set; }
        public bool IsValveTypeAssignedToAssetFamilies { get; set; }
        public bool IsDeviceVoiceEntryEnabled { get; set; }
        public bool IsVolumeCollectedForBranchTransfer { get; set; }
        public string LabelDateFormat { get; set; }
        public bool LoadTruckAfterSortTripLoad { get; set; }
        public bool LocateAllowKeyedInBarcodes { get; set; }
        public bool LocateCollectUseState { get; set; }
        public bool LotCollectedDuringSort { get; set; }
        public bool LookupAllAssetsOnTruckForBranchTransfer { get; set; }
        public string NextProductCodeValidationPattern { get; set; }
        public string LotLabelZPL { get; set; }
        public bool LotNumberCaptureEnabled { get; set; }
        public FeatureTristateOptions LotNumberFeature { get; set; }
        public bool LotNumberGeneratedDuringSort { get; set; }
        public LotNumberRetrievalOptions LotNumberRetrievalTiming { get; set; }
        public string LotNumberValidationPatterns { get; set; }
        public string DefaultOrderCurrency { get; set; }
        public string PaymentCurrencies { get; set; }
        public string SerialNumberPrefixPattern { get; set; }
        public string SerialNumberValidationPatterns { get; set; }
        public string LotNumberWithProductCodeFormatForSort { get; set; }
        public bool MaintenanceEnableAddNew { get; set; }
        public bool MaintenanceEnableAtCustomer { get; set; }
        public FeatureTristateOptions MaintenanceWorkOrderCollectSignature { get; set; }
        public int MaxNSUserCanEnterAtATime { get; set; }
        public int MinimumNumberOfValvesForMakePack { get; set; }
        /// <summary>
        /// Defaults to 20971520 when absent from incoming data. Being an int, it cannot be
        /// configured above int.MaxValue.
        /// </summary>
        public int MaxPhotoSize { get; set; } = 20971520;
        public int NumberOfPhotosRequiredDuringDelivery { get; set; }
        public int NumberOfWeeksLotsAreEligibleForLabelPrinting { get; set; }
        /// <summary>
        /// Read by ClientRequiresUserInputToReleaseDeferredRecords. Any value below 1, including
        /// the unset 0, turns that flag on.
        /// </summary>
        public int MinutesToWaitBeforeSyncingDeferredRecords { get; set; }
        /// <summary>
        /// Read by CollectsNotScannedAssetsDuringAudits, which is true for only two of its values.
        /// </summary>
        public NotScannedAssetAuditStrategies NotScannedAssetAuditStrategy { get; set; }
        public List<OrderDetailDisplayItems> OrderDetailsToShowOnSelectOrder { get; set; }
        public bool OrderItemWithNoDeliverQuantityConsideredMatching { get; set; }
        public bool PaperlessDeliveryAllowKeyedInBarocdes { get; set; }
        public int PasswordExpiryWarningPeriodInDays { get; set; }
        public bool PhotoCaptureEnabled { get; set; }
        public bool PhotoCaptureEnabledForCancelledOrders { get; set; }
        /// <summary>
        /// Each instance gets its own four-element array. Entries are lowercase and carry the
        /// leading dot.
        /// </summary>
        public string[] AllowablePhotoFileExtensions { get; set; } = new[] { ".jpg", ".jpeg", ".gif", ".png" };
        public string PostFillUnitsOfMeasureList { get; set; }
        public bool AutoFillLotNumberOnAssetScan { get; set; }
        public bool EnableAnalyteValidation { get; set; }
        public bool IsTestTimingCollectedDuringAnalysis { get; set; }
        public bool IsSignatureCollectedDuringAnalysis { get; set; }
        public bool EnableUncertaintyInAnalysis { get; set; }
        /// <summary>
        /// One of the three templates SupportsReceiptPrinting checks. Any one being present is
        /// enough once printing is enabled.
        /// </summary>
        public string PrintingDeliveryReceiptTemplate_V3 { get; set; }
        public string ThermalTruckManifestTemplate { get; set; }
        public bool PromptToPrintManifestAfterDelivery { get; set; }
        public bool ForceLoadTruckAfterSortTripLoad { get; set; }
        public bool HideExpectedValuesInUnloadTruck { get; set; }
        public string HtmlTruckManifestTemplate { get; set; }
        public string PrintingCustomerAuditReceiptTemplate { get; set; }
        public string PrintingPaymentNotesTemplate { get; set; }
        public string PrintingRecentPaymentsTemplate { get; set; }
        public LotLabelPrintingMode PrintLotLabelsActionMode { get; set; }
        public bool PromptUserForPodDeliveryDirectionWhenAssetIsAtRelatedHolder { get; set; }
        public string RackLabelZPL { get; set; }
        public ReceiptBarcodeSerialNumberPrintingOptions ReceiptBarcodeSerialNumberPrintingOption { get; set; }
        public CollectionRulesEnum ReceiveFromVendorCollectLotNumber { get; set; }
        public FeatureTristateOptions ReceiveFromVendorCollectPurchaseOrder { get; set; }
        public bool ReceiveFromVendorCollectSerialNumber { get; set; }
        public bool ReceiveFromVendorCollectVolume { get; set; }
        public bool ReclassifyAddedAssetsWhenNotInPacksAssetFamily { get; set; }
        public ReclassifyAssetActionModes ReclassifyAssetActionMode { get; set; }
        public ReplaceBarcodeActionModes ReplaceBarcodeActionMode { get; set; }
        public bool RequireExistingRecipientsForDeliveries { get; set; }
        public bool RequireExistingRecipientsForMaintenanceWorkOrders { get; set; }
        public bool RequireExpirationDateSettingsForProductCodesDuringFill { get; set; }
        public bool RequireGoodScanInFillAction { get; set; }
        public bool RequireReturnAssetsToMatchEmptyOrderItems { get; set; }
        public bool EnableReserveForOrder { get; set; }
        public bool RequireWorkOrdersDuringFill { get; set; }
        public bool ReserveOrderShowLineItems { get; set; }
        public bool ReserveOrderAutoExpandOrderItems { get; set; }
        public string RestrictKeyFieldEditsToMobileRoleIds { get; set; }
        public bool ShowAllValveTypesWhenAssetFamilyCheckReturnsNone { get; set; }
        public bool ShowCatGrpTypeOnFillScreen { get; set; }
        public bool ShowExpirationDate { get; set; }
        public bool ShowLabelPrintingReminder { get; set; }
        public bool ShowLineItemCommentsDuringDelivery { get; set; }
        public bool ShowOnlyWarningForFillPressureValidation { get; set; }
        public bool ShowPartialMatchesDuringReplaceBarcode { get; set; }
        public FeatureTristateOptions ShowProductPricesForAdHocPodDeliveries { get; set; }
        public FeatureTristateOptions ShowProductPricesForMaintenanceWorkOrders { get; set; }
        public bool ShowShipToAddressOnCreateOrder { get; set; }
        public bool ShowTotalQuantityOnPodDelivery { get; set; }
        public bool ShowTotalPriceInPODAssetScanScreen { get; set; }
        public bool SignAfterConfirmationScreen { get; set; }
        public string SkipKeyedInTrackNumValidationMessage { get; set; }
        public string SortAssetsDisplayCustomAssetInfoTypes { get; set; }
        public bool SortContainerAllowKeyedInTrackNums { get; set; }
        public bool SortForFillRecordMaterials { get; set; }
        public int SuggestedMaximumNumberOfAssetsPerAction { get; set; }
        public string TagParamInUriTypeAssetTags { get; set; }
        public string TrackNumValidationPatterns { get; set; }
        public TruckLoadTypes TruckLoadType { get; set; }
        public bool UnmappedProductCodesAllowedForNsDelivery { get; set; }
        public bool UseCapacityInProductCodeSelection { get; set; }
        public bool UseDetailedContainerActions { get; set; }
        public bool UseFullProductCodeDuringAddNewGenericWithLookup { get; set; }
        public bool UseFullProductCodeDuringMakeBundleAndPack { get; set; }
        public bool UseOwnerFlagForMatchingDeliveredAssets { get; set; }
        public bool UseInvoiceRepositoryInNormalDelivery { get; set; }
        public bool UseInvoiceRepositoryInPaperlessDeliveryWhenNotInList { get; set; }
        public bool UseInvoiceRepositoryForMaintenanceWorkOrders { get; set; }
        public bool UseOnlyTagForWirelessLookup { get; set; }
        public bool UseWorkOrders { get; set; }
        public bool UseOwnerFlagFromSingleMatchLineItem { get; set; }
        public bool UseSavingTimeAsRecordDateForDeliveries { get; set; }
        public bool UseUnloadTruckReconciliation { get; set; }
        public bool ValidateAssetUseStateOnTAMobile7 { get; set; }
        public bool ValidateAssetWorkingPressureAgainstPack { get; set; }
        public bool ValidateGasExpirationDatesDuringDeliveryAndBranchTransfer { get; set; }
        public bool ValidateWorkingPressureDuringRackFill { get; set; }
        public VendorReceiveTypes VendorReceiveType { get; set; }
        public int WarnWhenLowInvoiceQuantityOnDevice { get; set; }
        public bool WarnWhenReturningAssetsLocatedWithAnotherCustomer { get; set; }
        public bool AllowLotReuseBetweenAssetFamilies { get; set; }
        public bool EnableMarkAllHardGoodsAsPicked { get; set; }
        public bool EnableMarkAllHardGoodsAsDelivered { get; set; }
        public bool IsSecondaryUOMSupported { get; set; }
        public OwnedByCustomerType OwnerHolderSetting { get; set; }
        public bool EnableLotNumberScanningDuringDelivery { get; set; }
        public bool UseFirstEntryDateAsStartDate { get; set; }
        public bool SkipConvertingOsToZeroesInTrackNum { get; set; }
        public bool SkipConvertingOsToZeroesInCrossRefs { get; set; }
        public string AdditionalCharactersAllowedInCrossRefs { get; set; }
        public bool SkipUpperCasingTrackNums { get; set; }
        public bool SkipUpperCasingCrossRefs { get; set; }
        public FeatureTristateOptions CreateOrderPurchaseOrderNumber { get; set; }
        public bool IsOrderEntryAssetBasedOnDevice { get; set; }
        public bool IsReturnAllSupportedInOrderEntry { get; set; }
        public ShowUsedHolderProductCodesInOrderEntryMode ShowUsedHolderProductCodesInOrderEntry { get; set; }
        public ShowUsedHolderProductCodesInDeliveryMode ShowUsedHolderProductCodesInDelivery { get; set; }
        public bool DefaultPlannedDeliveryDateAvoidWeekend { get; set; }
        public bool AllowBackNavigationAfterSignatureOrReceiptPrint { get; set; }
        public int MinimumDeliverCounterLength { get; set; }
        public bool AllowAddNewOnExactMatchFoundForLookupCriteria { get; set; }
        public AssetDepartmentLookups AssetDepartmentLookup { get; set; }
        public DefaultAddressApp DeviceDefaultAddressApp { get; set; }
        public bool AllowUsersToUnselectDeliveryReceiptEmails { get; set; }

        /// <summary>
        /// Derived and never stored. It is true only for the All and
        /// AllExceptFullyTrackedAssetFamilies strategies; every other value of
        /// NotScannedAssetAuditStrategy gives false. JsonIgnore keeps this and the other derived
        /// properties out of serialized output and stops a deserializer from looking for them.
        /// </summary>
        [JsonIgnore]
        public bool CollectsNotScannedAssetsDuringAudits => NotScannedAssetAuditStrategy == NotScannedAssetAuditStrategies.All
                                                            || NotScannedAssetAuditStrategy == NotScannedAssetAuditStrategies.AllExceptFullyTrackedAssetFamilies;

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this evaluates as EnableSerialNumberValidation
        /// || (KeyFieldsToValidate.HasValue() &amp;&amp; AddNewKeyFields.HasValue()). Serial-number
        /// validation alone turns it on; otherwise both strings must pass HasValue. For example,
        /// serial validation false, KeyFieldsToValidate set and AddNewKeyFields unset gives false.
        /// Regrouping the operators would change which combinations enable validation.
        /// </summary>
        [JsonIgnore]
        public bool EnableKeyFieldValidation => EnableSerialNumberValidation || KeyFieldsToValidate.HasValue() && AddNewKeyFields.HasValue();

        /// <summary>
        /// Needs the smartphone delivery receipt printing flag plus at least one of three
        /// templates. The customer audit receipt template counts, so a configuration with only that
        /// template still reports support. With the flag false, short-circuiting means no template
        /// is checked at all.
        /// </summary>
        [JsonIgnore]
        public bool SupportsReceiptPrinting => EnableSmartphoneDeliveryReceiptPrinting
                                               && (PrintingDeliveryReceiptTemplate_V3.HasValue() || HtmlPrintingDeliveryReceiptTemplate.HasValue() || PrintingCustomerAuditReceiptTemplate.HasValue());

        /// <summary>
        /// Reparsed from ActionIdsToDisableDynamicFormsFor on every read, with '|' passed as the
        /// separator, so the stored setting is a pipe-delimited string of ids rather than a list.
        /// Hold the result in a local if it is needed repeatedly, since each read parses again.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<int> DisabledDynamicFormActionIds => ActionIdsToDisableDynamicFormsFor.ToSafeIntegerList('|');

        /// <summary>
        /// True whenever the wait is below one minute. The unset default of 0 gives true, as does a
        /// negative value such as -5, while 1 or more gives false.
        /// </summary>
        [JsonIgnore]
        public bool ClientRequiresUserInputToReleaseDeferredRecords => MinutesToWaitBeforeSyncingDeferredRecords < 1;

        /// <summary>
        /// Properties declared after the derived ones carry no JsonIgnore, so they are serialized
        /// like the settings above. Their position in the class has no effect on binding.
        /// </summary>
        public bool AllowComplaintBlockDuringDelivery { get; set; }
        public string LotNumberScanPrefix { get; set; }

        public bool IsPausingDeliveriesAllowed { get; set; }

        public bool EnableElectronicDeliveryNote { get; set; }
        public string RucCompany { get; set; }
        /// <summary>
        /// Stored as a long, unlike the start date below, which is kept as a string with no format
        /// enforced here.
        /// </summary>
        public long TaxAuthorizationNumber { get; set; }
        public string TaxAuthorizationNumberStartDate { get; set; }
        public string EstablishmentCode { get; set; }
        public string DefaultInfoInteresFiscal { get; set; }
        public string DpyMovilPackageName { get; set; }
        public string DpyMovilIntentAction { get; set; }
    }
}
