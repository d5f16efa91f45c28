/*
 * Defines the fixed set of typed keys that actions use to store and read workflow data. Each key
 * is an ActionDataIndex<T> that holds a string key and, through T, the type of the value stored
 * under it. Callers pass these fields to the action's data accessors, as the add-container actions
 * do with Ownership and OwnerHolder, so the value comes back as T without a cast at the call site.
 * The fields are static readonly and are built once, when the class is first used. Only keys live
 * here; no values are stored.
 */
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions
{
    public static class ActionDataType
    {
        /// <summary>
        /// Key strings follow the pattern ActionDataType_ plus the field name. Each key must stay
        /// unique across this class, because two indexes that share a key would read and overwrite
        /// the same stored entry even if their T differ.
        /// </summary>
        public static readonly ActionDataIndex<Analyte> Analyte = new ActionDataIndex<Analyte>("ActionDataType_Analyte");
        public static readonly ActionDataIndex<AssetFamily> AssetFamily = new ActionDataIndex<AssetFamily>("ActionDataType_AssetFamily");
        public static readonly ActionDataIndex<AssetFamilyCollection> AssetFamilyCollection = new ActionDataIndex<AssetFamilyCollection>("ActionDataType_AssetFamilyCollection");
        public static readonly ActionDataIndex<ContainerEntry> Container = new ActionDataIndex<ContainerEntry>("ActionDataType_Container");
        public static readonly ActionDataIndex<string> CurrentSerialNumber = new ActionDataIndex<string>("ActionDataType_CurrentSerialNumber");
        public static readonly ActionDataIndex<ScannedItem> CurrentTag = new ActionDataIndex<ScannedItem>("ActionDataType_CurrentTag");
        public static readonly ActionDataIndex<string> CustomerAuditName = new ActionDataIndex<string>("ActionDataType_CustomerAuditName");
        public static readonly ActionDataIndex<Holder> Holder = new ActionDataIndex<Holder>("ActionDataType_Holder");
        public static readonly ActionDataIndex<string> InitialTag = new ActionDataIndex<string>("ActionDataType_InitialTag");
        /// <summary>
        /// Holder and OwnerHolder share the Holder type but use separate keys, so the current
        /// holder and the owner holder are kept apart. The add-container actions set OwnerHolder to
        /// null whenever their SelectOwnerHolder step is skipped.
        /// </summary>
        public static readonly ActionDataIndex<Holder> OwnerHolder = new ActionDataIndex<Holder>("ActionDataType_OwnerHolder");
        public static readonly ActionDataIndex<Location> Location = new ActionDataIndex<Location>("ActionDataType_Location");
        public static readonly ActionDataIndex<ScannedItem> LotNumber = new ActionDataIndex<ScannedItem>("ActionDataType_LotNumber");
        public static readonly ActionDataIndex<Ownership> Ownership = new ActionDataIndex<Ownership>("ActionDataType_Ownership");
        public static readonly ActionDataIndex<ProductCode> ProductCode = new ActionDataIndex<ProductCode>("ActionDataType_ProductCode");
        public static readonly ActionDataIndex<HardGoodProductCode> HardGoodProductCode = new ActionDataIndex<HardGoodProductCode>("ActionDataType_HardGoodProductCode");
        public static readonly ActionDataIndex<string> PurchaseOrder = new ActionDataIndex<string>("ActionDataType_PurchaseOrder");
        public static readonly ActionDataIndex<List<SubAction>> SelectedSubActions = new ActionDataIndex<List<SubAction>>("ActionDataType_SelectedSubActions");
        public static readonly ActionDataIndex<Truck> Truck = new ActionDataIndex<Truck>("ActionDataType_Truck");
        public static readonly ActionDataIndex<OrderTrip> OrderTrip = new ActionDataIndex<OrderTrip>("ActionDataType_OrderTrip");
        /// <summary>
        /// These flags use bool?, so a stored value can be null as well as true or false.
        /// HasDuplicateTempTagError further down is a plain bool and cannot be null.
        /// </summary>
        public static readonly ActionDataIndex<bool?> TruckAddedThisSession = new ActionDataIndex<bool?>("ActionDataType_TruckAddedThisSession");
        public static readonly ActionDataIndex<bool?> TripAddedThisSession = new ActionDataIndex<bool?>("ActionDataType_TripAddedThisSession");
        public static readonly ActionDataIndex<UseState> UseState = new ActionDataIndex<UseState>("ActionDataType_UseState");
        /// <summary>
        /// The nullable value types here (int?, decimal?, DateTime?) allow null to be stored
        /// instead of 0, 0m or DateTime.MinValue.
        /// </summary>
        public static readonly ActionDataIndex<int?> OriginLocationId = new ActionDataIndex<int?>("ActionDataType_OriginLocationId");
        public static readonly ActionDataIndex<decimal?> LastKnownItemCount = new ActionDataIndex<decimal?>("ActionDataType_LastKnownItemCount");
        public static readonly ActionDataIndex<string> ValidateSerialNumber = new ActionDataIndex<string>("ActionDataType_ValidateSerialNumber");
        public static readonly ActionDataIndex<DateTime?> ExpirationDate = new ActionDataIndex<DateTime?>("ActionDataType_ExpirationDate");
        /// <summary>
        /// The three order-line lists are split by action and item kind in both the field name and
        /// the key string, so delivery and maintenance lists each get their own entry.
        /// </summary>
        public static readonly ActionDataIndex<List<OrderLineItem>> DeliveryNsLotNumbersWithQuantity = new ActionDataIndex<List<OrderLineItem>>("ActionDataType_Delivery_NsLotNumbersWithQuantity");
        public static readonly ActionDataIndex<List<OrderLineItem>> DeliveryHardGoodLotNumbersWithQuantity = new ActionDataIndex<List<OrderLineItem>>("ActionDataType_Delivery_HardGoodLotNumbersWithQuantity");
        public static readonly ActionDataIndex<List<OrderLineItem>> MaintenanceHardGoodLotNumbersWithQuantity = new ActionDataIndex<List<OrderLineItem>>("ActionDataType_Maintenance_HardGoodLotNumbersWithQuantity");

        public static readonly ActionDataIndex<List<ActionLotQuantities>> LotNumberQuantities = new ActionDataIndex<List<ActionLotQuantities>>("ActionDataType_LotNumberQuantities");
        public static readonly ActionDataIndex<List<ProductCodeMapValue>> ProductCodeMap = new ActionDataIndex<List<ProductCodeMapValue>>("ActionDataType_ProductCodeMap");
        public static readonly ActionDataIndex<List<RecordCorrelation>> RecordCorrelations = new ActionDataIndex<List<RecordCorrelation>>("ActionDataType_RecordCorrelations");
        public static readonly ActionDataIndex<List<DeliveryLotProductCodeMapping>> TempDeliveryLotProductCodeMapping = new ActionDataIndex<List<DeliveryLotProductCodeMapping>>("ActionDataType_TempDeliveryLotProductCodeMapping");
        public static readonly ActionDataIndex<CarrierResult> Carrier = new ActionDataIndex<CarrierResult>("ActionDataType_Carrier");
        /// <summary>
        /// This key uses the SimpleDelivery_ prefix instead of ActionDataType_. Changing the string
        /// would stop reads from finding values already stored under it.
        /// </summary>
        public static readonly ActionDataIndex<OrderLineItem> SelectedOrderLineItem = new ActionDataIndex<OrderLineItem>("SimpleDelivery_SelectedOrderLineItem");

        public static readonly ActionDataIndex<List<CustomAssetInfoTypeSubAction>> CustomAssetInfoTypeSubActions =
            new ActionDataIndex<List<CustomAssetInfoTypeSubAction>>("ActionDataType_CustomAssetInfoTypeSubActions");

        public static readonly ActionDataIndex<ScannedItem> OrderNumber = new ActionDataIndex<ScannedItem>("ActionDataType_OrderNumber");
        public static readonly ActionDataIndex<string> RecordNotes = new ActionDataIndex<string>("ActionDataType_RecordNotes");
        public static readonly ActionDataIndex<AssetEntry> PrimaryAsset = new ActionDataIndex<AssetEntry>("ActionDataType_PrimaryAsset");

        public static readonly ActionDataIndex<AssetSearchResult> SelectedOldAssetForMerge = new ActionDataIndex<AssetSearchResult>("ActionDataType_SelectedOldAssetForMerge");

        public static readonly ActionDataIndex<string> ScannedTemporaryTagValue = new ActionDataIndex<string>("ActionDataType_ScannedTemporaryTagValue");

        public static readonly ActionDataIndex<TemporaryTagType> TemporaryTypeTagScanned = new ActionDataIndex<TemporaryTagType>("ActionDataType_TemporaryTypeTagScanned");

        public static readonly ActionDataIndex<bool> HasDuplicateTempTagError = new ActionDataIndex<bool>("ActionDataType_HasDuplicateTempTagError");

        /// <summary>
        /// The transferred ownership and asset family reuse the Ownership and AssetFamily types
        /// under their own keys. They sit alongside the values stored under Ownership and
        /// AssetFamily and do not replace them.
        /// </summary>
        public static readonly ActionDataIndex<Ownership> TransferredOwnership = new ActionDataIndex<Ownership>("ActionDataType_TransferredOwnership");
        public static readonly ActionDataIndex<AssetFamily> TransferredAssetFamily = new ActionDataIndex<AssetFamily>("ActionDataType_TransferredAssetFamily");

        #region Helper Classes

        /// <summary>
        /// Helper class that enables strong typing for workflow data.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public class ActionDataIndex<T>
        {
            /// <summary>
            /// The key is stored exactly as passed, so its uniqueness and format depend only on the
            /// field declarations above.
            /// </summary>
            public ActionDataIndex(string key)
            {
                Key = key;
            }

            /// <summary>
            /// The key is get-only and cannot change after construction. T appears nowhere in the
            /// class body; it only carries the value type to generic callers.
            /// </summary>
            public string Key { get; }
        }

        #endregion
    }
}
