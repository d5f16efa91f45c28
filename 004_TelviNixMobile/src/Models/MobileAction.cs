/*
 * Describes an action offered in the app, identified by TId, along with several built-in actions
 * created on demand with fixed ids. Negative ids mark built-ins that IsRealActon treats as not
 * real. JSON-ignored properties test the id and parse GenericConfigJson into GenericConfig, which
 * holds the per-action settings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Models
{
    public class MobileAction
    {
        /// <summary>
        /// Reserved ids for the empty action and the photo upload action, checked by IsEmptyAction
        /// and IsMediaUploadAction.
        /// </summary>
        private const int EmptyActionId = -1;
        private const int UploadPhotosActionId = -2;
        
        public int TId { get; set; }
        public string Name { get; set; }
        public bool CanSaveWithNoAssets { get; set; }
        public bool IsSavedWithNoAssets { get; set; }
        public bool SupportsContainers { get; set; }
        public string AdditionalScreens { get; set; }
        public int? TransferActionId { get; set; }
        public int PagePosition { get; set; }
        public string GenericConfigJson { get; set; }
        public string PrintTemplate { get; set; }
        public PrintTemplateTypes? PrintTemplateType { get; set; }
        public List<AssetStatus> AllowedStatusesForLookup {get; set; }

        [JsonIgnore]
        public bool IsEmptyAction => TId == EmptyActionId;
        
        /// <summary>
        /// Zero and above counts as real, so the built-ins with ids -1, -2, -4 and -5 are not real,
        /// while CompleteMaintenanceOrderAction with id 142 is.
        /// </summary>
        [JsonIgnore]
        public bool IsRealActon => TId >= 0;
        
        /// <summary>
        /// Each read returns a new instance, so these actions must be compared by TId, not by
        /// reference.
        /// </summary>
        public static MobileAction EmptyAction => new MobileAction
        {
            TId = EmptyActionId,
        };

        public static MobileAction UploadDeliveryPhotosAction => new MobileAction
        {
            TId = UploadPhotosActionId,
            Name = LocalizableStrings.UploadDeliveryPhotosActionName
        };

        public static MobileAction PrintTruckLoadInventoryAction => new MobileAction
        {
            TId = -4,
            Name = LocalizableStrings.PrintTruckLoadManifestActionName
        };

        public static MobileAction AmendTruckLoadInventoryAction => new MobileAction
        {
            TId = -5,
            Name = LocalizableStrings.AmendTruckLoadActionName
        };
        
        /// <summary>
        /// Unlike the other built-in actions, this one uses a non-negative id.
        /// </summary>
        public static MobileAction CompleteMaintenanceOrderAction => new MobileAction
        {
            TId = 142,
            Name = LocalizableStrings.CompleteMaintenanceOrderActionName
        };

        /// <summary>
        /// Parsed from JSON on every read, so changes made to the returned object are not kept; a
        /// null string or a null parse result gives a new default config.
        /// </summary>
        [JsonIgnore]
        public GenericConfig GenericConfig => GenericConfigJson?.DeserializeToObject<GenericConfig>()
                                 ?? new GenericConfig();
        
        [JsonIgnore]
        public bool IsMediaUploadAction => TId == UploadPhotosActionId;
    }

    /// <summary>
    /// Per-action settings read from GenericConfigJson; a new instance holds false, zero and null
    /// defaults.
    /// </summary>
    public class GenericConfig
    {
        public bool AssetsTreatedAsShips { get; set; }
        public bool CollectVolume { get; set; }
        public string LotNumberFormat { get; set;}
        public string InvalidLotNumberMessage { get; set; }
        public string DefaultLotNumberFormat { get; set; }
        public bool CollectExpirationDate { get; set; }
        public bool? PhotoCaptureEnabled { get; set; }
        public int MaxPhotos { get; set; }
        public bool CanCreateRecordCorrelations { get; set; }
        public string AllowNotScannedAssets { get; set; }
        public string AllowHardGoods { get; set; }
        public bool DisableKeyIn { get; set; }
        public bool DisableAssetOnlineLookup { get; set; }
        public bool UseSimpleScanAssetsScreen { get; set; }
        public int? SimpleScanSaveCrashRecoveryEveryXAssets { get; set; }
        public bool PrintingEnabled { get; set; }
        public List<TemporaryTagType> TemporaryTagTypesAllowed { get; set; }
        public List<TemporaryTagType> TemporaryTagTypesAllowedForReturns { get; set; }
    }
}
