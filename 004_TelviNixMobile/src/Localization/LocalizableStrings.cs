/*
 * Exposes localized UI text as static read-only string properties. Each property looks up one
 * resource entry by a fixed key through ResourceManager.GetString, passing resourceCulture. A
 * caller reads a property such as LocalizableStrings.Cancel and gets whatever the lookup yields at
 * that moment. Nothing is cached in these getters, so every read repeats the lookup and uses the
 * current value of resourceCulture. Those two members are the only shared state, and no call order
 * is needed beyond their being usable when a getter runs. In each getter the key literal is
 * identical to the property name, and that match is what ties the code to its resource entry.
 */
using System.Resources;

namespace TelviNix.Mobile.Localization {
    public partial class LocalizableStrings {
        
        /// <summary>
        /// The property has a getter and no setter, so callers cannot replace the text here.
        /// Changing what ButtonSet returns means editing the resource entry named ButtonSet, not
        /// this code.
        /// </summary>
        public static string ButtonSet {
            get {
                // The literal "ButtonSet" is the only link to the entry. Renaming the property
                // alone keeps the old key, while editing only the literal points the getter at
                // another entry.
                return ResourceManager.GetString("ButtonSet", resourceCulture);
            }
        }
        
        /// <summary>
        /// ButtonSetLocation shares the ButtonSet prefix but is looked up with its own full key, so
        /// the two entries never stand in for each other.
        /// </summary>
        public static string ButtonSetLocation {
            get {
                return ResourceManager.GetString("ButtonSetLocation", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lookup reads resourceCulture on every access rather than once. If that culture
        /// changes, the next read of ButtonShip uses it with nothing here to reset.
        /// </summary>
        public static string ButtonShip {
            get {
                return ResourceManager.GetString("ButtonShip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The string goes back to the caller exactly as GetString yields it. The getter adds no
        /// trimming, fallback text or null check, so a missing entry surfaces at the caller.
        /// </summary>
        public static string ButtonShowAllInventoryAtLocation {
            get {
                return ResourceManager.GetString("ButtonShowAllInventoryAtLocation", resourceCulture);
            }
        }
        
        /// <summary>
        /// Because the property is static, every screen that reads ButtonSimulateScan shares the
        /// same ResourceManager and resourceCulture pair. No per-instance override exists in this
        /// class.
        /// </summary>
        public static string ButtonSimulateScan {
            get {
                return ResourceManager.GetString("ButtonSimulateScan", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading ButtonTransfer several times in a loop repeats the full lookup each time. A
        /// caller that needs it often can hold the result in a local for the duration of one
        /// culture.
        /// </summary>
        public static string ButtonTransfer {
            get {
                return ResourceManager.GetString("ButtonTransfer", resourceCulture);
            }
        }

        /// <summary>
        /// ButtonUpdateTemporaryTaggedAsset is a long key. Any slip in one letter of the literal
        /// makes the lookup look for a different entry, since the property name itself plays no
        /// part at run time.
        /// </summary>
        public static string ButtonUpdateTemporaryTaggedAsset {
            get {
                return ResourceManager.GetString("ButtonUpdateTemporaryTaggedAsset", resourceCulture);
            }
        }

        /// <summary>
        /// The braces on their own lines only change layout. ButtonUse compiles to the same kind of
        /// static getter as its neighbours.
        /// </summary>
        public static string ButtonUse
        {
            get
            {
                return ResourceManager.GetString("ButtonUse", resourceCulture);
            }
        }

        /// <summary>
        /// ButtonViewDetails and ButtonViewSummary below are two separate entries. Changing one
        /// key's text in the resources leaves the other untouched.
        /// </summary>
        public static string ButtonViewDetails {
            get {
                return ResourceManager.GetString("ButtonViewDetails", resourceCulture);
            }
        }
        
        public static string ButtonViewSummary {
            get {
                return ResourceManager.GetString("ButtonViewSummary", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter takes no arguments, so the text for ButtonWaitForConnection depends only on
        /// the key and the culture in effect at the moment of the read.
        /// </summary>
        public static string ButtonWaitForConnection {
            get {
                return ResourceManager.GetString("ButtonWaitForConnection", resourceCulture);
            }
        }
        
        /// <summary>
        /// This getter and the next three all begin with ButtonYes. Each passes its own complete
        /// key, so adding or removing one of them does not shift what the others return.
        /// </summary>
        public static string ButtonYesAddAsset {
            get {
                return ResourceManager.GetString("ButtonYesAddAsset", resourceCulture);
            }
        }
        
        public static string ButtonYesCancel {
            get {
                return ResourceManager.GetString("ButtonYesCancel", resourceCulture);
            }
        }
        
        /// <summary>
        /// ButtonYesDone resolves independently of ButtonYesCancel and ButtonYesSame. The shared
        /// prefix is only naming and is not a grouping the lookup knows about.
        /// </summary>
        public static string ButtonYesDone {
            get {
                return ResourceManager.GetString("ButtonYesDone", resourceCulture);
            }
        }
        
        public static string ButtonYesSame {
            get {
                return ResourceManager.GetString("ButtonYesSame", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in ErrorMessage like several others, but the lookup treats the whole name
        /// as one opaque key. The suffix carries no special handling here.
        /// </summary>
        public static string CameraAccessRequiredErrorMessage {
            get {
                return ResourceManager.GetString("CameraAccessRequiredErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Cancel is an ordinary identifier in C#, so it needs no escaping. Its key is the bare
        /// word and is separate from every longer key that starts with Cancel.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        /// CancelActionMessage and CancelActionTitle are fetched by two separate lookups. A caller
        /// showing both reads each property once, and each read uses whatever culture is current at
        /// that instant.
        /// </summary>
        public static string CancelActionMessage {
            get {
                return ResourceManager.GetString("CancelActionMessage", resourceCulture);
            }
        }
        
        public static string CancelActionTitle {
            get {
                return ResourceManager.GetString("CancelActionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key CancelDeliveryOnBackMessage is matched as written, including the inner word
        /// order. Reordering words in the literal would target a different entry.
        /// </summary>
        public static string CancelDeliveryOnBackMessage {
            get {
                return ResourceManager.GetString("CancelDeliveryOnBackMessage", resourceCulture);
            }
        }
        
        public static string CancelDeliveryTitle {
            get {
                return ResourceManager.GetString("CancelDeliveryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// CancelledOrder keeps the doubled l in both the property name and the key. Changing the
        /// spelling in only one place would break the match between code and resource entry.
        /// </summary>
        public static string CancelledOrder {
            get {
                return ResourceManager.GetString("CancelledOrder", resourceCulture);
            }
        }
        
        public static string CancelOrderErrorMessage {
            get {
                return ResourceManager.GetString("CancelOrderErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// CancelOrderWaitMessageBody and CancelOrderWaitMessageTitle differ only in their last
        /// word. Each must exist as its own resource entry for its getter to return text.
        /// </summary>
        public static string CancelOrderWaitMessageBody {
            get {
                return ResourceManager.GetString("CancelOrderWaitMessageBody", resourceCulture);
            }
        }
        
        public static string CancelOrderWaitMessageTitle {
            get {
                return ResourceManager.GetString("CancelOrderWaitMessageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter here, CancelUnpersistedActionMessage has no side effects. Reading it
        /// only performs a lookup and changes no state in this class.
        /// </summary>
        public static string CancelUnpersistedActionMessage {
            get {
                return ResourceManager.GetString("CancelUnpersistedActionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// CannotAddAssetInPack starts a run of keys beginning CannotAdd. They are declared
        /// together, but each one is resolved alone by its exact literal.
        /// </summary>
        public static string CannotAddAssetInPack {
            get {
                return ResourceManager.GetString("CannotAddAssetInPack", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is one of the longest keys. The literal must match the resource entry character for
        /// character, so copying it by hand is where a mismatch is most likely.
        /// </summary>
        public static string CannotAddAssetMissingRequiredPropertiesToActionThatHasOtherAssets {
            get {
                return ResourceManager.GetString("CannotAddAssetMissingRequiredPropertiesToActionThatHasOtherAssets", resourceCulture);
            }
        }
        
        /// <summary>
        /// CannotAddAssetRemovedFromLotToActionThatHasOtherAssets and the key above share the tail
        /// ToActionThatHasOtherAssets. Their beginnings differ, so they remain distinct entries.
        /// </summary>
        public static string CannotAddAssetRemovedFromLotToActionThatHasOtherAssets {
            get {
                return ResourceManager.GetString("CannotAddAssetRemovedFromLotToActionThatHasOtherAssets", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key uses the plural Assets, while CannotAddAssetInPack above uses the singular. The
        /// lookup distinguishes them, so each form must match its own entry.
        /// </summary>
        public static string CannotAddAssetsIncompatibleWithLot {
            get {
                return ResourceManager.GetString("CannotAddAssetsIncompatibleWithLot", resourceCulture);
            }
        }
        
        /// <summary>
        /// Three close keys appear here and below:
        /// CannotAddAssetsOrContainedAssetsUnrelatedToWorkOrders,
        /// CannotAddAssetsUnrelatedToWorkOrders and CannotAddContainedAssetsUnrelatedToWorkOrders.
        /// Each getter returns only its own entry, never a combination of the others.
        /// </summary>
        public static string CannotAddAssetsOrContainedAssetsUnrelatedToWorkOrders {
            get {
                return ResourceManager.GetString("CannotAddAssetsOrContainedAssetsUnrelatedToWorkOrders", resourceCulture);
            }
        }
        
        public static string CannotAddAssetsUnrelatedToWorkOrders {
            get {
                return ResourceManager.GetString("CannotAddAssetsUnrelatedToWorkOrders", resourceCulture);
            }
        }
        
        /// <summary>
        /// CannotAddAssetTitle and CannotAddBulkTankTitle below are separate title keys. Editing
        /// one entry's text has no effect on the other.
        /// </summary>
        public static string CannotAddAssetTitle {
            get {
                return ResourceManager.GetString("CannotAddAssetTitle", resourceCulture);
            }
        }
        
        public static string CannotAddBulkTankTitle {
            get {
                return ResourceManager.GetString("CannotAddBulkTankTitle", resourceCulture);
            }
        }
        
        public static string CannotAddContainedAssetsUnrelatedToWorkOrders {
            get {
                return ResourceManager.GetString("CannotAddContainedAssetsUnrelatedToWorkOrders", resourceCulture);
            }
        }
        
        /// <summary>
        /// This getter passes only the key and culture, so whatever the CannotAddContainedAssetX0
        /// entry holds comes back unchanged. Any value a caller wants merged into it must be added
        /// by that caller after the read.
        /// </summary>
        public static string CannotAddContainedAssetX0 {
            get {
                return ResourceManager.GetString("CannotAddContainedAssetX0", resourceCulture);
            }
        }
        
        public static string CannotAddContainerToItselfMessage {
            get {
                return ResourceManager.GetString("CannotAddContainerToItselfMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The returned value is a fresh read each time, so comparing it against a string captured
        /// under another culture can differ even though the key is the same.
        /// </summary>
        public static string CannotAddFullyTrackedProductCodeErrorMessage {
            get {
                return ResourceManager.GetString("CannotAddFullyTrackedProductCodeErrorMessage", resourceCulture);
            }
        }
        
        public static string CannotAddIncompatibleAssetsToWorkOrderFill {
            get {
                return ResourceManager.GetString("CannotAddIncompatibleAssetsToWorkOrderFill", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key contains the words AlreadyOnAudit in that order. Moving them in the literal
        /// would look up an entry with a different name.
        /// </summary>
        public static string CannotAddProductCodeAlreadyOnAuditErrorMessage {
            get {
                return ResourceManager.GetString("CannotAddProductCodeAlreadyOnAuditErrorMessage", resourceCulture);
            }
        }
        
        public static string CannotAddStoppedAssetToActionThatHasOtherAssets {
            get {
                return ResourceManager.GetString("CannotAddStoppedAssetToActionThatHasOtherAssets", resourceCulture);
            }
        }
        
        /// <summary>
        /// CannotAddTemporaryTaggedAssetToPackOrBundle ends the CannotAdd run. Any new key added to
        /// this run needs its own getter in the same shape, or callers have no typed way to reach
        /// it.
        /// </summary>
        public static string CannotAddTemporaryTaggedAssetToPackOrBundle {
            get {
                return ResourceManager.GetString("CannotAddTemporaryTaggedAssetToPackOrBundle", resourceCulture);
            }
        }
        
        /// <summary>
        /// CannotChangeAuditCustomerMessage begins a set of keys that start with Cannot plus a verb
        /// other than Add. Only the full literal decides the entry.
        /// </summary>
        public static string CannotChangeAuditCustomerMessage {
            get {
                return ResourceManager.GetString("CannotChangeAuditCustomerMessage", resourceCulture);
            }
        }
        
        public static string CannotCheckForStaleDataMessage {
            get {
                return ResourceManager.GetString("CannotCheckForStaleDataMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in Message, as many others do, but no code here treats Message, Title or
        /// Warning suffixes differently. All go through the same single lookup.
        /// </summary>
        public static string CannotCloseProductLotMessage {
            get {
                return ResourceManager.GetString("CannotCloseProductLotMessage", resourceCulture);
            }
        }
        
        public static string CannotEditBundleMessage {
            get {
                return ResourceManager.GetString("CannotEditBundleMessage", resourceCulture);
            }
        }
        
        public static string CannotEditContainerMessage {
            get {
                return ResourceManager.GetString("CannotEditContainerMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// CannotEditNonBundleAssets and CannotEditNonBundleOrPackAssets below differ only by the
        /// inner OrPack. Each getter must keep its exact literal, or the two would swap or collide.
        /// </summary>
        public static string CannotEditNonBundleAssets {
            get {
                return ResourceManager.GetString("CannotEditNonBundleAssets", resourceCulture);
            }
        }
        
        public static string CannotEditNonBundleOrPackAssets {
            get {
                return ResourceManager.GetString("CannotEditNonBundleOrPackAssets", resourceCulture);
            }
        }
        
        /// <summary>
        /// CannotEditPackMessage and CannotEditRegularAssetMessage below complete the CannotEdit
        /// keys. As with the others, their text lives only in the resource entries.
        /// </summary>
        public static string CannotEditPackMessage {
            get {
                return ResourceManager.GetString("CannotEditPackMessage", resourceCulture);
            }
        }
        
        public static string CannotEditRegularAssetMessage {
            get {
                return ResourceManager.GetString("CannotEditRegularAssetMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Warning suffix is part of the key string. Dropping it from the literal would make
        /// this getter look up an entry named without it.
        /// </summary>
        public static string CannotFillWithoutWorkOrdersWarning {
            get {
                return ResourceManager.GetString("CannotFillWithoutWorkOrdersWarning", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in X0 exactly as the property name does. The getter returns that entry
        /// unfilled, and anything to insert is the caller's job.
        /// </summary>
        public static string CannotFindElectronicGuideNumberForNonTruckLocationErrorMessageX0 {
            get {
                return ResourceManager.GetString("CannotFindElectronicGuideNumberForNonTruckLocationErrorMessageX0", resourceCulture);
            }
        }
        
        public static string CannotGetOrderLineItemStatus {
            get {
                return ResourceManager.GetString("CannotGetOrderLineItemStatus", resourceCulture);
            }
        }
        
        /// <summary>
        /// CannotPerformMaintenanceOnPackX0X1 comes back as raw text. The getter has no parameters,
        /// so nothing is substituted before the caller receives it.
        /// </summary>
        public static string CannotPerformMaintenanceOnPackX0X1 {
            get {
                return ResourceManager.GetString("CannotPerformMaintenanceOnPackX0X1", resourceCulture);
            }
        }
        
        public static string CannotPickPhotosWarning {
            get {
                return ResourceManager.GetString("CannotPickPhotosWarning", resourceCulture);
            }
        }
        
        /// <summary>
        /// CannotReclassifyOffline and CannotSaveOffline below both end in Offline. Each getter
        /// still reads only its own entry.
        /// </summary>
        public static string CannotReclassifyOffline {
            get {
                return ResourceManager.GetString("CannotReclassifyOffline", resourceCulture);
            }
        }
        
        public static string CannotRequestElectronicGuideNumbers {
            get {
                return ResourceManager.GetString("CannotRequestElectronicGuideNumbers", resourceCulture);
            }
        }
        
        public static string CannotSaveOffline {
            get {
                return ResourceManager.GetString("CannotSaveOffline", resourceCulture);
            }
        }
        
        /// <summary>
        /// CannotScanForBluetoothDevicesMessage and CannotScanForBluetoothDevicesTitle form a pair
        /// of separate lookups. If one entry is absent, the other getter still returns its own
        /// text.
        /// </summary>
        public static string CannotScanForBluetoothDevicesMessage {
            get {
                return ResourceManager.GetString("CannotScanForBluetoothDevicesMessage", resourceCulture);
            }
        }
        
        public static string CannotScanForBluetoothDevicesTitle {
            get {
                return ResourceManager.GetString("CannotScanForBluetoothDevicesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// CannotSendContainerToMaintenanceX0 is returned as stored under the current culture, with
        /// no arguments applied here.
        /// </summary>
        public static string CannotSendContainerToMaintenanceX0 {
            get {
                return ResourceManager.GetString("CannotSendContainerToMaintenanceX0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property sits between keys that begin with Cannot although its own key begins with
        /// Container. Declaration order has no effect on lookup or behaviour.
        /// </summary>
        public static string ContainerMustBeEmptyToMaintainX0 {
            get {
                return ResourceManager.GetString("ContainerMustBeEmptyToMaintainX0", resourceCulture);
            }
        }

        /// <summary>
        /// CannotStartAudit is a short key with no suffix. It resolves the same way as the longer
        /// keys, from the key and culture alone.
        /// </summary>
        public static string CannotStartAudit {
            get {
                return ResourceManager.GetString("CannotStartAudit", resourceCulture);
            }
        }
        
        /// <summary>
        /// CannotSwitchScanModeDuringProcessing and CannotSwitchScanModeNotConnected below share
        /// everything up to ScanMode. They are two separate entries.
        /// </summary>
        public static string CannotSwitchScanModeDuringProcessing {
            get {
                return ResourceManager.GetString("CannotSwitchScanModeDuringProcessing", resourceCulture);
            }
        }
        
        public static string CannotSwitchScanModeNotConnected {
            get {
                return ResourceManager.GetString("CannotSwitchScanModeNotConnected", resourceCulture);
            }
        }
        
        public static string CannotTakePhotosWarning {
            get {
                return ResourceManager.GetString("CannotTakePhotosWarning", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key spells out CannotUseTemporaryTagAsNewBarcode in full. The lookup does not
        /// abbreviate or normalise it.
        /// </summary>
        public static string CannotUseTemporaryTagAsNewBarcode {
            get {
                return ResourceManager.GetString("CannotUseTemporaryTagAsNewBarcode", resourceCulture);
            }
        }
        
        public static string CannotViewInventoryMessage {
            get {
                return ResourceManager.GetString("CannotViewInventoryMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// CanOnlyReclassifyUniqueAssetsMessage starts with CanOnly, not Cannot. It must be found
        /// under that exact start, whatever keys sit near it.
        /// </summary>
        public static string CanOnlyReclassifyUniqueAssetsMessage {
            get {
                return ResourceManager.GetString("CanOnlyReclassifyUniqueAssetsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The keys beginning Cant here and below are spelled without an apostrophe or a "not".
        /// Each literal must keep that form to reach its entry, and none is linked to the Cannot
        /// keys.
        /// </summary>
        public static string CantAddToSortTripNoMatchingProductCode {
            get {
                return ResourceManager.GetString("CantAddToSortTripNoMatchingProductCode", resourceCulture);
            }
        }

        public static string CantLogoutSyncMessage {
            get {
                return ResourceManager.GetString("CantLogoutSyncMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// CantLogoutTitle and CantLogoutSyncMessage above are separate lookups. A caller that
        /// shows both reads them one at a time.
        /// </summary>
        public static string CantLogoutTitle {
            get {
                return ResourceManager.GetString("CantLogoutTitle", resourceCulture);
            }
        }
        
        public static string CantReclassifyDuringSortTripNoMatchingProductCode {
            get {
                return ResourceManager.GetString("CantReclassifyDuringSortTripNoMatchingProductCode", resourceCulture);
            }
        }
        
        /// <summary>
        /// CapacityLabelWithValue is returned exactly as stored. No value is joined to it inside
        /// this getter.
        /// </summary>
        public static string CapacityLabelWithValue {
            get {
                return ResourceManager.GetString("CapacityLabelWithValue", resourceCulture);
            }
        }
        
        public static string CarrierNameRequired {
            get {
                return ResourceManager.GetString("CarrierNameRequired", resourceCulture);
            }
        }
        
        /// <summary>
        /// Cash is a one-word key. CashPayments, CashReceivedLabel and CashTotal below are
        /// different entries, even though each begins with the same word.
        /// </summary>
        public static string Cash {
            get {
                return ResourceManager.GetString("Cash", resourceCulture);
            }
        }
        
        public static string CashPayments {
            get {
                return ResourceManager.GetString("CashPayments", resourceCulture);
            }
        }
        
        public static string CashReceivedLabel {
            get {
                return ResourceManager.GetString("CashReceivedLabel", resourceCulture);
            }
        }
        
        public static string CashTotal {
            get {
                return ResourceManager.GetString("CashTotal", resourceCulture);
            }
        }
        
        /// <summary>
        /// ChangedDataRequiresAssetsCleared begins with Changed, while ChangeSettingsMessage below
        /// begins with Change. The trailing letter in the literal decides which entry is read.
        /// </summary>
        public static string ChangedDataRequiresAssetsCleared {
            get {
                return ResourceManager.GetString("ChangedDataRequiresAssetsCleared", resourceCulture);
            }
        }
        
        public static string ChangeSettingsMessage {
            get {
                return ResourceManager.GetString("ChangeSettingsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter returns the ChangeUnitOfMeasureInstructionsX0 entry without substitution, as
        /// it does for every key ending in X0.
        /// </summary>
        public static string ChangeUnitOfMeasureInstructionsX0 {
            get {
                return ResourceManager.GetString("ChangeUnitOfMeasureInstructionsX0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Check is also a one-word key. CheckingForReservedAssets, CheckPayments and CheckTotal
        /// below each resolve on their own and never through this entry.
        /// </summary>
        public static string Check {
            get {
                return ResourceManager.GetString("Check", resourceCulture);
            }
        }
        
        public static string CheckingForReservedAssets {
            get {
                return ResourceManager.GetString("CheckingForReservedAssets", resourceCulture);
            }
        }
        
        public static string CheckPayments {
            get {
                return ResourceManager.GetString("CheckPayments", resourceCulture);
            }
        }
        
        public static string CheckTotal {
            get {
                return ResourceManager.GetString("CheckTotal", resourceCulture);
            }
        }
        
        /// <summary>
        /// ChildActionsFlaggedButNotSelectedX0 uses the plural ChildActions, while the next two
        /// keys use ChildAction. The literals must keep that difference.
        /// </summary>
        public static string ChildActionsFlaggedButNotSelectedX0 {
            get {
                return ResourceManager.GetString("ChildActionsFlaggedButNotSelectedX0", resourceCulture);
            }
        }
        
        /// <summary>
        /// ChildActionSyncFailed and ChildActionSyncTimedOut below are separate entries. Neither
        /// getter inspects the other.
        /// </summary>
        public static string ChildActionSyncFailed {
            get {
                return ResourceManager.GetString("ChildActionSyncFailed", resourceCulture);
            }
        }
        
        public static string ChildActionSyncTimedOut {
            get {
                return ResourceManager.GetString("ChildActionSyncTimedOut", resourceCulture);
            }
        }
        
        /// <summary>
        /// The keys ChooseAnotherButton, ChooseMaintenanceAssetPrompt and ChoosePrinterButton each
        /// end differently. The suffix is simply part of the name passed to the lookup.
        /// </summary>
        public static string ChooseAnotherButton {
            get {
                return ResourceManager.GetString("ChooseAnotherButton", resourceCulture);
            }
        }
        
        public static string ChooseMaintenanceAssetPrompt {
            get {
                return ResourceManager.GetString("ChooseMaintenanceAssetPrompt", resourceCulture);
            }
        }
        
        public static string ChoosePrinterButton {
            get {
                return ResourceManager.GetString("ChoosePrinterButton", resourceCulture);
            }
        }
        
        /// <summary>
        /// CleanedInvalidMediaFiles is read freshly on each access like every other property, with
        /// no value kept between calls.
        /// </summary>
        public static string CleanedInvalidMediaFiles {
            get {
                return ResourceManager.GetString("CleanedInvalidMediaFiles", resourceCulture);
            }
        }
        
        public static string ClearAssetsTitle {
            get {
                return ResourceManager.GetString("ClearAssetsTitle", resourceCulture);
            }
        }

        /// <summary>
        /// This getter is spread over more lines than most, but the layout is cosmetic. It still
        /// returns the ClearButton entry for the current resourceCulture.
        /// </summary>
        public static string ClearButton
        {
            get
            {
                return ResourceManager.GetString("ClearButton", resourceCulture);
            }
        }

        public static string ClearLogoutTokenProgressIndicatorMessage {
            get {
                return ResourceManager.GetString("ClearLogoutTokenProgressIndicatorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// ClearSignature and ClearSignatureToGoBack below are distinct entries. The shorter key is
        /// not a prefix match for the longer one.
        /// </summary>
        public static string ClearSignature {
            get {
                return ResourceManager.GetString("ClearSignature", resourceCulture);
            }
        }

        public static string ClearSignatureToGoBack {
            get {
                return ResourceManager.GetString("ClearSignatureToGoBack", resourceCulture);
            }
        }
        
        /// <summary>
        /// ClosedLotStatus starts with Closed, while ClosingProductLotProgressIndicatorMessage
        /// below starts with Closing. They are unrelated keys as far as the lookup is concerned.
        /// </summary>
        public static string ClosedLotStatus {
            get {
                return ResourceManager.GetString("ClosedLotStatus", resourceCulture);
            }
        }
        
        public static string ClosingProductLotProgressIndicatorMessage {
            get {
                return ResourceManager.GetString("ClosingProductLotProgressIndicatorMessage", resourceCulture);
            }
        }
        
        public static string CollectAssetExpirationDateTitle {
            get {
                return ResourceManager.GetString("CollectAssetExpirationDateTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// CollectedMissingPropertiesNoteX0 begins with Collected. The keys around it begin with
        /// Collect, and each literal must keep its own form.
        /// </summary>
        public static string CollectedMissingPropertiesNoteX0 {
            get {
                return ResourceManager.GetString("CollectedMissingPropertiesNoteX0", resourceCulture);
            }
        }
        
        public static string CollectFinalProductCodeReadingsInstructions {
            get {
                return ResourceManager.GetString("CollectFinalProductCodeReadingsInstructions", resourceCulture);
            }
        }
        
        public static string CollectInitialAndEndVolumeMenuItem {
            get {
                return ResourceManager.GetString("CollectInitialAndEndVolumeMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        /// CollectPressureTitle, CollectTemperatureTitle, CollectValveDetailsTitle and
        /// CollectWeightTitle each end in Title. Each has its own entry and its own lookup.
        /// </summary>
        public static string CollectPressureTitle {
            get {
                return ResourceManager.GetString("CollectPressureTitle", resourceCulture);
            }
        }
        
        public static string CollectTemperatureTitle {
            get {
                return ResourceManager.GetString("CollectTemperatureTitle", resourceCulture);
            }
        }
        
        public static string CollectValveDetailsTitle {
            get {
                return ResourceManager.GetString("CollectValveDetailsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// CollectVolumeFilledMenuItem and CollectInitialAndEndVolumeMenuItem above both end in
        /// MenuItem. The getters return their entries independently.
        /// </summary>
        public static string CollectVolumeFilledMenuItem {
            get {
                return ResourceManager.GetString("CollectVolumeFilledMenuItem", resourceCulture);
            }
        }
        
        public static string CollectWeightTitle {
            get {
                return ResourceManager.GetString("CollectWeightTitle", resourceCulture);
            }
        }
        
        public static string ComplaintAssetAlreadyOnDeliveryAsShipMessage {
            get {
                return ResourceManager.GetString("ComplaintAssetAlreadyOnDeliveryAsShipMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// ComplaintAssetIsBlockedMessageX0 is handed back without substitution, like the other
        /// keys ending in X0.
        /// </summary>
        public static string ComplaintAssetIsBlockedMessageX0 {
            get {
                return ResourceManager.GetString("ComplaintAssetIsBlockedMessageX0", resourceCulture);
            }
        }
        
        /// <summary>
        /// ComplaintEmptyMenuItem, ComplaintEmptyTitle, ComplaintFullMenuItem and
        /// ComplaintFullTitle form two pairs. All four are separate keys, and no getter derives one
        /// from another.
        /// </summary>
        public static string ComplaintEmptyMenuItem {
            get {
                return ResourceManager.GetString("ComplaintEmptyMenuItem", resourceCulture);
            }
        }
        
        public static string ComplaintEmptyTitle {
            get {
                return ResourceManager.GetString("ComplaintEmptyTitle", resourceCulture);
            }
        }
        
        public static string ComplaintFullMenuItem {
            get {
                return ResourceManager.GetString("ComplaintFullMenuItem", resourceCulture);
            }
        }
        
        public static string ComplaintFullTitle {
            get {
                return ResourceManager.GetString("ComplaintFullTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// CompleteHardGoods is a standalone key. It shares only the word Complete with the
        /// CompleteMaintenanceOrder keys that follow.
        /// </summary>
        public static string CompleteHardGoods {
            get {
                return ResourceManager.GetString("CompleteHardGoods", resourceCulture);
            }
        }

        /// <summary>
        /// The six keys starting with CompleteMaintenanceOrder differ only in their endings:
        /// ActionName, Error, ItemsNotSavedMessage, Message, SaveError and Title. Each getter
        /// returns exactly one of those entries.
        /// </summary>
        public static string CompleteMaintenanceOrderActionName {
            get {
                return ResourceManager.GetString("CompleteMaintenanceOrderActionName", resourceCulture);
            }
        }
        
        public static string CompleteMaintenanceOrderError {
            get {
                return ResourceManager.GetString("CompleteMaintenanceOrderError", resourceCulture);
            }
        }
        
        public static string CompleteMaintenanceOrderItemsNotSavedMessage {
            get {
                return ResourceManager.GetString("CompleteMaintenanceOrderItemsNotSavedMessage", resourceCulture);
            }
        }
        
        public static string CompleteMaintenanceOrderMessage {
            get {
                return ResourceManager.GetString("CompleteMaintenanceOrderMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// CompleteMaintenanceOrderSaveError and CompleteMaintenanceOrderError above differ by the
        /// word Save. Both literals must stay exact.
        /// </summary>
        public static string CompleteMaintenanceOrderSaveError {
            get {
                return ResourceManager.GetString("CompleteMaintenanceOrderSaveError", resourceCulture);
            }
        }
        
        public static string CompleteMaintenanceOrderTitle {
            get {
                return ResourceManager.GetString("CompleteMaintenanceOrderTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property name and the key both read
        /// ConfirmAddCustomerAndRemoveNotScannedAssetsMesage, letter for letter. Changing the
        /// spelling in only one place, or only in the resource entry, would break the link.
        /// </summary>
        public static string ConfirmAddCustomerAndRemoveNotScannedAssetsMesage {
            get {
                return ResourceManager.GetString("ConfirmAddCustomerAndRemoveNotScannedAssetsMesage", resourceCulture);
            }
        }
        
        public static string ConfirmAssetFamilyChangeMessage {
            get {
                return ResourceManager.GetString("ConfirmAssetFamilyChangeMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmCancelMessage, ConfirmCancelMissingPropertiesCollection and ConfirmCancelTitle
        /// are three independent entries. Reading one never triggers a lookup of another.
        /// </summary>
        public static string ConfirmCancelMessage {
            get {
                return ResourceManager.GetString("ConfirmCancelMessage", resourceCulture);
            }
        }
        
        public static string ConfirmCancelMissingPropertiesCollection {
            get {
                return ResourceManager.GetString("ConfirmCancelMissingPropertiesCollection", resourceCulture);
            }
        }
        
        public static string ConfirmCancelTitle {
            get {
                return ResourceManager.GetString("ConfirmCancelTitle", resourceCulture);
            }
        }
        
        public static string ConfirmContinueWithOriginalSelectionsMessage {
            get {
                return ResourceManager.GetString("ConfirmContinueWithOriginalSelectionsMessage", resourceCulture);
            }
        }
        
        public static string ConfirmContinueWithOriginalSelectionsTitle {
            get {
                return ResourceManager.GetString("ConfirmContinueWithOriginalSelectionsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmContinueWithoutLatestAuditDataMessage, its Title and its YesButton key are
        /// separate entries. A caller showing all three pays for three lookups.
        /// </summary>
        public static string ConfirmContinueWithoutLatestAuditDataMessage {
            get {
                return ResourceManager.GetString("ConfirmContinueWithoutLatestAuditDataMessage", resourceCulture);
            }
        }
        
        public static string ConfirmContinueWithoutLatestAuditDataTitle {
            get {
                return ResourceManager.GetString("ConfirmContinueWithoutLatestAuditDataTitle", resourceCulture);
            }
        }
        
        public static string ConfirmContinueWithoutLatestAuditDataYesButton {
            get {
                return ResourceManager.GetString("ConfirmContinueWithoutLatestAuditDataYesButton", resourceCulture);
            }
        }
        
        public static string ConfirmDateFilterChangeMessage {
            get {
                return ResourceManager.GetString("ConfirmDateFilterChangeMessage", resourceCulture);
            }
        }
        
        public static string ConfirmFinishActionTitle {
            get {
                return ResourceManager.GetString("ConfirmFinishActionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmIncludeFullyPrintedChangeMessage is fetched on demand. If resourceCulture is
        /// replaced, the next read reflects the new culture.
        /// </summary>
        public static string ConfirmIncludeFullyPrintedChangeMessage {
            get {
                return ResourceManager.GetString("ConfirmIncludeFullyPrintedChangeMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmItemDeleteMessage/Title and ConfirmItemResetMessage/Title below make four keys.
        /// Only the Delete and Reset words separate the two pairs.
        /// </summary>
        public static string ConfirmItemDeleteMessage {
            get {
                return ResourceManager.GetString("ConfirmItemDeleteMessage", resourceCulture);
            }
        }
        
        public static string ConfirmItemDeleteTitle {
            get {
                return ResourceManager.GetString("ConfirmItemDeleteTitle", resourceCulture);
            }
        }
        
        public static string ConfirmItemResetMessage {
            get {
                return ResourceManager.GetString("ConfirmItemResetMessage", resourceCulture);
            }
        }
        
        public static string ConfirmItemResetTitle {
            get {
                return ResourceManager.GetString("ConfirmItemResetTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmKeyFieldOverride and ConfirmKeyFields below differ in wording and plural. Each
        /// literal picks its own entry.
        /// </summary>
        public static string ConfirmKeyFieldOverride {
            get {
                return ResourceManager.GetString("ConfirmKeyFieldOverride", resourceCulture);
            }
        }
        
        public static string ConfirmKeyFields {
            get {
                return ResourceManager.GetString("ConfirmKeyFields", resourceCulture);
            }
        }
        
        public static string ConfirmLogoutMessage {
            get {
                return ResourceManager.GetString("ConfirmLogoutMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmLogoutOffline and ConfirmLogoutOfflineWithUnsyncedActionsMessage below are
        /// separate entries. The shorter key is not reused for the longer one.
        /// </summary>
        public static string ConfirmLogoutOffline {
            get {
                return ResourceManager.GetString("ConfirmLogoutOffline", resourceCulture);
            }
        }
        
        public static string ConfirmLogoutOfflineWithUnsyncedActionsMessage {
            get {
                return ResourceManager.GetString("ConfirmLogoutOfflineWithUnsyncedActionsMessage", resourceCulture);
            }
        }
        
        public static string ConfirmLogoutTitle {
            get {
                return ResourceManager.GetString("ConfirmLogoutTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmLogoutWithUnsyncedActionsMessage lacks the Offline word found in the key two
        /// entries above. The two resolve to different text.
        /// </summary>
        public static string ConfirmLogoutWithUnsyncedActionsMessage {
            get {
                return ResourceManager.GetString("ConfirmLogoutWithUnsyncedActionsMessage", resourceCulture);
            }
        }
        
        public static string ConfirmMoveAssetMessage {
            get {
                return ResourceManager.GetString("ConfirmMoveAssetMessage", resourceCulture);
            }
        }
        
        public static string ConfirmMoveAssetTitle {
            get {
                return ResourceManager.GetString("ConfirmMoveAssetTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmPauseFillMessage/Title and ConfirmResumeFillMessage/Title further down are four
        /// independent entries, each fetched by its own getter.
        /// </summary>
        public static string ConfirmPauseFillMessage {
            get {
                return ResourceManager.GetString("ConfirmPauseFillMessage", resourceCulture);
            }
        }
        
        public static string ConfirmPauseFillTitle {
            get {
                return ResourceManager.GetString("ConfirmPauseFillTitle", resourceCulture);
            }
        }
        
        public static string ConfirmQuitPrintLotLabelsMessage {
            get {
                return ResourceManager.GetString("ConfirmQuitPrintLotLabelsMessage", resourceCulture);
            }
        }
        
        public static string ConfirmRackChangeMessage {
            get {
                return ResourceManager.GetString("ConfirmRackChangeMessage", resourceCulture);
            }
        }
        
        public static string ConfirmResetSelectionsMessage {
            get {
                return ResourceManager.GetString("ConfirmResetSelectionsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmResetSelectionsNegativeButton and ConfirmResetSelectionsPositiveButton below
        /// differ only in Negative versus Positive. Swapping the literals would swap the text
        /// callers receive.
        /// </summary>
        public static string ConfirmResetSelectionsNegativeButton {
            get {
                return ResourceManager.GetString("ConfirmResetSelectionsNegativeButton", resourceCulture);
            }
        }
        
        public static string ConfirmResetSelectionsPositiveButton {
            get {
                return ResourceManager.GetString("ConfirmResetSelectionsPositiveButton", resourceCulture);
            }
        }
        
        public static string ConfirmResetSelectionsTitle {
            get {
                return ResourceManager.GetString("ConfirmResetSelectionsTitle", resourceCulture);
            }
        }
        
        public static string ConfirmRestartSortMessage {
            get {
                return ResourceManager.GetString("ConfirmRestartSortMessage", resourceCulture);
            }
        }
        
        public static string ConfirmRestartSortTitle {
            get {
                return ResourceManager.GetString("ConfirmRestartSortTitle", resourceCulture);
            }
        }
        
        public static string ConfirmResumeFillMessage {
            get {
                return ResourceManager.GetString("ConfirmResumeFillMessage", resourceCulture);
            }
        }
        
        public static string ConfirmResumeFillTitle {
            get {
                return ResourceManager.GetString("ConfirmResumeFillTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmRetrieveLatestAuditDataMessage, Title and YesButton mirror the
        /// ConfirmContinueWithoutLatestAuditData keys. They are different entries all the same.
        /// </summary>
        public static string ConfirmRetrieveLatestAuditDataMessage {
            get {
                return ResourceManager.GetString("ConfirmRetrieveLatestAuditDataMessage", resourceCulture);
            }
        }
        
        public static string ConfirmRetrieveLatestAuditDataTitle {
            get {
                return ResourceManager.GetString("ConfirmRetrieveLatestAuditDataTitle", resourceCulture);
            }
        }
        
        public static string ConfirmRetrieveLatestAuditDataYesButton {
            get {
                return ResourceManager.GetString("ConfirmRetrieveLatestAuditDataYesButton", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmReturnAssetsFromOtherCustomer has no suffix, while its partner below ends in
        /// Title. Both names are used exactly as written.
        /// </summary>
        public static string ConfirmReturnAssetsFromOtherCustomer {
            get {
                return ResourceManager.GetString("ConfirmReturnAssetsFromOtherCustomer", resourceCulture);
            }
        }
        
        public static string ConfirmReturnAssetsFromOtherCustomerTitle {
            get {
                return ResourceManager.GetString("ConfirmReturnAssetsFromOtherCustomerTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmSaveAndExitOverCapacity, ConfirmSaveAndExitTitle and ConfirmSaveAndExitTransfer
        /// share the ConfirmSaveAndExit stem. Each getter looks up its full key only.
        /// </summary>
        public static string ConfirmSaveAndExitOverCapacity {
            get {
                return ResourceManager.GetString("ConfirmSaveAndExitOverCapacity", resourceCulture);
            }
        }
        
        public static string ConfirmSaveAndExitTitle {
            get {
                return ResourceManager.GetString("ConfirmSaveAndExitTitle", resourceCulture);
            }
        }
        
        public static string ConfirmSaveAndExitTransfer {
            get {
                return ResourceManager.GetString("ConfirmSaveAndExitTransfer", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmSaveAndStartNewSort and ConfirmSaveAndTransfer below each have a matching key
        /// ending in Title. That makes four separate lookups.
        /// </summary>
        public static string ConfirmSaveAndStartNewSort {
            get {
                return ResourceManager.GetString("ConfirmSaveAndStartNewSort", resourceCulture);
            }
        }
        
        public static string ConfirmSaveAndStartNewSortTitle {
            get {
                return ResourceManager.GetString("ConfirmSaveAndStartNewSortTitle", resourceCulture);
            }
        }
        
        public static string ConfirmSaveAndTransfer {
            get {
                return ResourceManager.GetString("ConfirmSaveAndTransfer", resourceCulture);
            }
        }
        
        public static string ConfirmSaveAndTransferTitle {
            get {
                return ResourceManager.GetString("ConfirmSaveAndTransferTitle", resourceCulture);
            }
        }
        
        public static string ConfirmSelectionTitle {
            get {
                return ResourceManager.GetString("ConfirmSelectionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmSignLaterMessage and ConfirmSyncWithoutSigningMessage further down are unrelated
        /// keys. Neither getter refers to the other.
        /// </summary>
        public static string ConfirmSignLaterMessage {
            get {
                return ResourceManager.GetString("ConfirmSignLaterMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmSortContainerRemoveItems, ConfirmSortContainerRemoveItemsFromDifferentAction and
        /// ConfirmSortContainerRemoveItemsTitle are three entries. The shortest key is not a prefix
        /// match for the other two.
        /// </summary>
        public static string ConfirmSortContainerRemoveItems {
            get {
                return ResourceManager.GetString("ConfirmSortContainerRemoveItems", resourceCulture);
            }
        }
        
        public static string ConfirmSortContainerRemoveItemsFromDifferentAction {
            get {
                return ResourceManager.GetString("ConfirmSortContainerRemoveItemsFromDifferentAction", resourceCulture);
            }
        }
        
        public static string ConfirmSortContainerRemoveItemsTitle {
            get {
                return ResourceManager.GetString("ConfirmSortContainerRemoveItemsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmSwitchContainerMessage and ConfirmSwitchContainerTitle are fetched separately,
        /// each with the culture in effect at its own read.
        /// </summary>
        public static string ConfirmSwitchContainerMessage {
            get {
                return ResourceManager.GetString("ConfirmSwitchContainerMessage", resourceCulture);
            }
        }
        
        public static string ConfirmSwitchContainerTitle {
            get {
                return ResourceManager.GetString("ConfirmSwitchContainerTitle", resourceCulture);
            }
        }
        
        public static string ConfirmSyncWithoutSigningMessage {
            get {
                return ResourceManager.GetString("ConfirmSyncWithoutSigningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmViewTruckInventory and ConfirmViewTruckInventoryTitle below follow the same
        /// pattern of bare key plus Title key. Each has its own entry.
        /// </summary>
        public static string ConfirmViewTruckInventory {
            get {
                return ResourceManager.GetString("ConfirmViewTruckInventory", resourceCulture);
            }
        }
        
        public static string ConfirmViewTruckInventoryTitle {
            get {
                return ResourceManager.GetString("ConfirmViewTruckInventoryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConfirmWorkOrderOverride ends the Confirm keys. Like the rest, it returns only what its
        /// exact key resolves to.
        /// </summary>
        public static string ConfirmWorkOrderOverride {
            get {
                return ResourceManager.GetString("ConfirmWorkOrderOverride", resourceCulture);
            }
        }
        
        /// <summary>
        /// ConnectingToTagScanner is read freshly each time. A caller showing it during a long
        /// operation gets the culture current when it read the property.
        /// </summary>
        public static string ConnectingToTagScanner {
            get {
                return ResourceManager.GetString("ConnectingToTagScanner", resourceCulture);
            }
        }
        
        /// <summary>
        /// ContainerAssetNotReservedConfirmMessageX0 comes back raw, with nothing substituted by
        /// this getter.
        /// </summary>
        public static string ContainerAssetNotReservedConfirmMessageX0 {
            get {
                return ResourceManager.GetString("ContainerAssetNotReservedConfirmMessageX0", resourceCulture);
            }
        }
        
        /// <summary>
        /// ContainerAtMaxCapacityMessage and ContainerCannotBeReclassified below are separate keys
        /// that share only the word Container.
        /// </summary>
        public static string ContainerAtMaxCapacityMessage {
            get {
                return ResourceManager.GetString("ContainerAtMaxCapacityMessage", resourceCulture);
            }
        }
        
        public static string ContainerCannotBeReclassified {
            get {
                return ResourceManager.GetString("ContainerCannotBeReclassified", resourceCulture);
            }
        }
        
        public static string ContainerDelivery {
            get {
                return ResourceManager.GetString("ContainerDelivery", resourceCulture);
            }
        }
        
        /// <summary>
        /// ContainerPropertiesHeader and ContainersHeader below differ by the inner Properties and
        /// the plural s. Each literal reaches only its own entry.
        /// </summary>
        public static string ContainerPropertiesHeader {
            get {
                return ResourceManager.GetString("ContainerPropertiesHeader", resourceCulture);
            }
        }
        
        public static string ContainersHeader {
            get {
                return ResourceManager.GetString("ContainersHeader", resourceCulture);
            }
        }
        
        /// <summary>
        /// ContingencyNumberNeededInstructions is returned exactly as stored for the current
        /// culture.
        /// </summary>
        public static string ContingencyNumberNeededInstructions {
            get {
                return ResourceManager.GetString("ContingencyNumberNeededInstructions", resourceCulture);
            }
        }
        
        /// <summary>
        /// Continue is a valid identifier because it differs in case from the lowercase C# keyword
        /// continue. No escaping is needed for either the property or its key.
        /// </summary>
        public static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        
        /// <summary>
        /// ContinueAndRemove follows the same shape as every getter above. Adding a new string
        /// means adding a static getter whose literal matches the new resource entry's name
        /// exactly.
        /// </summary>
        public static string ContinueAndRemove {
            get {
                return ResourceManager.GetString("ContinueAndRemove", resourceCulture);
            }
        }
    }
}
