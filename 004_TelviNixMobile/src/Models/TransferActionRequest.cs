/*
 * Bundles what an action on assets needs to start: the action id and assets, trip and location
 * context, ownership, product and purchase details, custom info and dynamic form values, and any
 * tag, holder or asset search result already chosen. It has only settable properties, with no
 * constructor or checks, so callers fill the ones their action uses and the rest stay null or
 * default.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Models
{
    public class TransferActionRequest
    {
        public int ActionId { get; set; }
        public List<AssetEntry> Assets { get; set; }
        public Trip Trip { get; set; }
        public ScannedItem LotNumber { get; set; }
        public string ProductLot { get; set; }
        public Rack PreviousRack { get; set; }
        public AssetFamily PreviousAssetFamily { get; set; }
        public Location ReserveLocation { get; set; }
        public int? ParentActionId { get; set; }
        public bool SyncImmediately { get; set; }
        public Ownership Ownership { get; set; }
        public AssetFamily AssetFamily { get; set; }
        public string PurchaseOrder { get; set; }
        public ProductCode ProductCode { get; set; }
        public Dictionary<int, string> AdditionalCustomAssetInfo { get; set; }
        public Dictionary<int, DynamicFormFieldValue> DynamicFormFields { get; set; }
        public ActionSubType? ActionSubType { get; set; }
        public MaintenanceActionType MaintenanceType { get; set; }
        public MobileViews? StartingView { get; set; }
        public Holder Holder { get; set; }
        public bool KeyedInHolder { get; set; }
        public Location Location { get; set; }
        public AnalysisMethod SelectedAnalysisMethod { get; set; }
        /// <summary>
        /// InitialTag is a raw string, while CurrentTag is a ScannedItem that also keeps its entry
        /// method and entry time.
        /// </summary>
        public string InitialTag { get; set; }
        public AssetSearchResult SelectedAsset { get; set; }
        public AssetSearchResult SelectedOldAssetForMerge { get; set; }
        public TemporaryTagType TemporaryTypeTagScanned { get; set; }
        public string ScannedTemporaryTagValue { get; set; }
        public string SerialNumber { get; set; }
        public Dictionary<int, string> KeyFields { get; set; }
        public ScannedItem CurrentTag { get; set; }
    }
}
