namespace TelviNix.Mobile.UI.Actions
{
    using System;
    using System.Collections.Generic;
    using Core.Services;
    using Infrastructure;
    using Models;
    using Newtonsoft.Json;

    /// <summary>
    ///  Represents in-memory state of an action that is being performed.
    /// </summary>
    public class ActionState : ICachable
    {
        /// <summary>
        /// Thresholds for ShouldAutoSendFailedRecordToSupport. Each count is compared with &gt;=,
        /// so the record qualifies on the failure that reaches the limit, not the one after it.
        /// </summary>
        private static class AutoSendToSupportConfig
        {
            /// <summary>
            /// Web service failures must reach this count and also be at least
            /// MinHoursDelayForWebserviceErrors old before they trigger an auto-send.
            /// </summary>
            public const int MaxWebServiceSaveErrorCount = 10;
            /// <summary>
            /// Unexpected local save failures trigger an auto-send on their own once this count is
            /// reached, with no time delay.
            /// </summary>
            public const int MaxUnexpectedSaveFailureCount = 5;
            /// <summary>
            /// Measured from Finished using UtcNow. For example, 10 web errors on a record finished
            /// 3 hours ago do not qualify yet, but the same record qualifies at 5 hours.
            /// </summary>
            public const int MinHoursDelayForWebserviceErrors = 5;
        }

        /// <summary>
        /// Every collection starts empty rather than null, so callers can add to it straight away.
        /// LotNumbers is not set here and stays null until it is assigned.
        /// </summary>
        public ActionState()
        {
            Assets = new List<AssetEntry>();
            NotScannedAssets = new List<NotScannedAssetEntry>();
            NonHolderNotScannedAssets = new List<NotScannedAssetEntry>();
            DataObjects = new Dictionary<string, object>();
            DynamicFormFields = new Dictionary<int, DynamicFormFieldValue>();
            Geolocations = new List<Geolocation>();
            HardGoods = new List<HardGoodEntry>();
            ServiceItems = new List<ServiceItemEntry>();
            Containers = new List<ContainerEntry>();
            ActionMediaFiles = new List<ActionMediaFile>();

            // A new id is generated for each constructed state. A deserializer that sets this
            // property afterwards replaces it with the stored value.
            MediaAssociationId = Guid.NewGuid();
        }

        /// <summary>
        /// DataVersion is not set by the constructor and defaults to 0. Code that reads stored
        /// states compares it with this constant.
        /// </summary>
        public const int CurrentDataVersion = 2;
        public int DataVersion { get; set; }

        public List<string> WebServiceSaveErrors { get; set; } = new List<string>();

        public List<string> UnexpectedSaveErrors { get; set; } = new List<string>();

        public string AppVersionOnCreate { get; set; }

        public string AppVersionOnSave { get; set; }

        public MobileAction MobileAction { get; set; }

        public string StoredPath { get; set; }

        /// <summary>
        /// Current user id
        /// </summary>
        public int UserId { get; set; }

        public string UserDisplayName { get; set; }

        /// <summary>
        /// When user started performing this action
        /// </summary>
        public DateTime Started { get; set; }

        /// <summary>
        /// When user converted this action to record
        /// </summary>
        private DateTime finished;
        public DateTime Finished
        {
            get
            {
                return finished;
            }

            // Write-once: once a value above DateTime.MinValue is stored, later assignments are
            // ignored. Assigning DateTime.MinValue leaves the field unset, so a later value can
            // still be written.
            set
            {
                // prevent accidental overwrite of original finished date (probably because of user pressing back button, and then scanning a tag again)
                if (Finished > DateTime.MinValue)
                {
                    return;
                }

                finished = value;
            }
        }

        public bool PerformedSecondaryAction { get; set; }

        public bool IsTransfer { get; set; }

        public bool HasTransferredAssets { get; set; }

        /// <summary>
        /// True if the user has at least once seen the scan next asset instruction screen
        /// </summary>
        public bool ScanScreenShown { get; set; }

        /// <summary>
        /// Stores server configuration, such as schema version, etc. at time of upload
        /// </summary>
        public ServerConfiguration ServerConfig { get; set; }

        /// <summary>
        /// Assets that user has scanned
        /// </summary>
        public List<AssetEntry> Assets { get; set; }

        /// <summary>
        /// Assets that user did not scan
        /// </summary>
        public List<NotScannedAssetEntry> NotScannedAssets { get; set; }

        /// <summary>
        /// Stores the NotScanned assets which belong to a Holder other than the current holder, so that they can be updated to “missing or unscanned” in the bulk update screen.
        /// </summary>
        public List<NotScannedAssetEntry> NonHolderNotScannedAssets { get; set; }

        /// <summary>
        /// Used to track hard goods that user has touched
        /// </summary>
        public List<HardGoodEntry> HardGoods { get; set; }

        /// <summary>
        /// Used to track service items that user has touched
        /// </summary>
        public List<ServiceItemEntry> ServiceItems { get; set; }

        /// <summary>
        /// Used to track containers that user has touched
        /// </summary>
        public List<ContainerEntry> Containers { get; set; }

        /// <summary>
        /// Used to store misc data such as Site selection, LocationEntry item, some customers.
        /// </summary>
        public Dictionary<string, object> DataObjects { get; set; }

        /// <summary>
        /// Used to store user provided values to dynamic form fields.
        /// </summary>
        public Dictionary<int, DynamicFormFieldValue> DynamicFormFields { get; set; }

        /// <summary>
        /// Stores the locations of phone at the time of scans.
        /// </summary>
        public List<Geolocation> Geolocations { get; set; }

        /// <summary>
        /// Lot numbers for an Ano delivery
        /// </summary>
        public List<string> LotNumbers { get; set; }

        /// <summary>
        /// Media files that are stored before being uploaded.
        /// This data is used for Delivery actions and Add Photos actions
        /// </summary>
        public List<ActionMediaFile> ActionMediaFiles { get; set; }

        public Guid MediaAssociationId { get; set; }

        public ActionSubType? SubType { get; set; }

        /// <summary>
        /// This field is used to ensure that after a web call has successfully executed,
        /// that we don't send a message to the WS that we have to try across multiple saves
        /// that keep failing locally
        /// </summary>
        public bool IsCompletedActionCacheSaved { get; set; }

        /// <summary>
        /// This get advanced after a web call fails.
        /// Track this number so that reports will work better.
        /// </summary>
        public int WebServiceSaveErrorCount { get; set; }

        /// <summary>
        /// This gets incremented after an unexpected save failure takes place.
        /// Track this number so that the support team has enough information to
        /// make an informed decision about auto-sending Failed Records to support
        /// </summary>
        public int UnexpectedSaveFailureCount { get; set; }

        /// <summary>
        /// Computed from the current counts and the clock, so it is kept out of the serialized
        /// JSON.
        /// </summary>
        [JsonIgnore]
        public bool ShouldAutoSendFailedRecordToSupport
        {
            get
            {
                // Dereferences MobileAction without a null check, so MobileAction must be set
                // before this is read.
                if (!MobileAction.IsRealActon)
                {
                    return false;
                }

                // Delivery photo uploads are sent to support on the first failure, whatever the
                // counts are.
                if (MobileAction.TId == MobileAction.UploadDeliveryPhotosAction.TId)
                {
                    return true;
                }

                if (UnexpectedSaveFailureCount >= AutoSendToSupportConfig.MaxUnexpectedSaveFailureCount)
                {
                    return true;
                }

                // If Finished was never set, it is still MinValue, so the elapsed hours are huge
                // and only the error count decides the result.
                if (WebServiceSaveErrorCount >= AutoSendToSupportConfig.MaxWebServiceSaveErrorCount
                    && (DateTime.UtcNow - Finished).TotalHours >= AutoSendToSupportConfig.MinHoursDelayForWebserviceErrors)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns false when no MobileAction is set, unlike ShouldAutoSendFailedRecordToSupport,
        /// which requires one.
        /// </summary>
        public bool IsMediaUploadAction => MobileAction?.IsMediaUploadAction ?? false;
    }
}
