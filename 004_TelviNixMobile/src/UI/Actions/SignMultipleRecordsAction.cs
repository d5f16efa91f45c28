/*
 * Captures one signature that covers several deferred delivery records at once. Eligible
 * deliveries are rebuilt from the deferred action cache for the signed-in user and server. The
 * user picks from that list, and every picked record must have a related holder. On completion,
 * each picked delivery is marked as signed and released from deferral with the same session. The
 * selection, signer name, signature and no-signature flag are kept in the action's data store
 * under keys private to this class, not in fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Core.Validators;

namespace TelviNix.Mobile.UI.Actions
{
    public class SignMultipleRecordsAction : BaseAction, ICollectSignatureAction, IActionWithDeliverySelection
    {
        private readonly ICapabilities capabilities;
        private readonly DeferredActionCache deferredActionCache;
        private readonly DeviceConfig deviceConfig;
        private readonly IPreferencesManager preferencesManager;

        public SignMultipleRecordsAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
            : base(action, config, state, geolocationService)
        {
            capabilities = IoC.Resolve<ICapabilities>();
            deferredActionCache = IoC.Resolve<DeferredActionCache>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            preferencesManager = IoC.Resolve<IPreferencesManager>();
        }

        public List<IDeliverySummary> EligibleDeliveries
        {
            get
            {
                // Fills the EligibleDeliveries key through GetEligibleDeliveryActions and then
                // reads it back, so the list is held in action data rather than built directly by
                // this getter.
                GetActionDataAndInitializeIfNotSet(DataKey.EligibleDeliveries.Key, GetEligibleDeliveryActions);
                return this.GetActionData<List<IDeliverySummary>>(DataKey.EligibleDeliveries);
            }
        }

        private List<IDeliverySummary> GetEligibleDeliveryActions()
        {
            // Cached entries are filtered by both user id and server base URL, so records deferred
            // under another account or server never appear. Each entry is rebuilt through
            // ActionFactory with no geolocation service, and OfType drops any result that is not a
            // DeliveryAction.
            var config = preferencesManager.ServerConfig;

            return deferredActionCache
                .GetByUser(preferencesManager.AuthenticationSession.UserId, config.BaseUrl)
                .Select(s => ActionFactory.Create(s, (IGeolocationService)null))
                .OfType<DeliveryAction>()
                .Cast<IDeliverySummary>()
                .ToList();
        }

        public ValidationResult ValidateDeliverySelection(IDeliverySummary deliveryAction)
        {
            if (!IsRelatedToSelectedDeliveryHolders(deliveryAction.Holder))
                return ValidationResult.Invalid(LocalizableStrings.SelectUnsignedRecordsInvalidCustomerMessage);

            return ValidationResult.Valid();
        }

        /// <summary>
        /// A null holder is always rejected, and any holder is accepted while nothing is selected.
        /// Example: with deliveries for holder A selected, a delivery for B passes only when
        /// A.IsSameAsOrRelatedTo(B) is true; the check runs from each selected holder toward the
        /// candidate.
        /// </summary>
        private bool IsRelatedToSelectedDeliveryHolders(Holder holder)
        {
            if (holder == null)
                return false;

            if (SelectedDeliveries.None())
                return true;

            return SelectedDeliveries.All(da => da.Holder.IsSameAsOrRelatedTo(holder));
        }

        public bool AllowMultipleDeliverySelections => true;
        public List<IDeliverySummary> SelectedDeliveries
        {
            get => this.GetActionData<List<IDeliverySummary>>(DataKey.SelectedDeliveries);
            set => this.SetActionData<List<IDeliverySummary>>(DataKey.SelectedDeliveries, value);
        }

        public bool SyncWithoutSignature
        {
            get => this.GetActionData<bool>(DataKey.SyncWithoutSignature);
            set => this.SetActionData(DataKey.SyncWithoutSignature, value);
        }

        public string SignersName
        {
            get => this.GetActionData<string>(DataKey.SignersName);
            set => this.SetActionData(DataKey.SignersName, value);
        }

        /// <summary>
        /// Always false: this action signs now and cannot postpone.
        /// </summary>
        public bool SignLater => false;

        /// <summary>
        /// A SignatureData object that exists but has no content does not count as a signature.
        /// </summary>
        public bool HasSignature => SignatureData != null && SignatureData.HasContent;

        public SignatureData SignatureData
        {
            get => this.GetActionData<SignatureData>(DataKey.SignatureData);
            set => this.SetActionData(DataKey.SignatureData, value);
        }

        public override async System.Threading.Tasks.Task OnCompleted(AuthenticationSession authenticationSession, ServerConfiguration serverConfiguration)
        {
            await base.OnCompleted(authenticationSession, serverConfiguration);

            // Base completion runs first. Only selected items that are DeliveryAction instances
            // are touched; other IDeliverySummary implementations are skipped.
            await SelectedDeliveries
                .OfType<DeliveryAction>()
                .Each(async d =>
                {
                    d.SignLater = false;
                    await d.ReleaseDeferred(authenticationSession, serverConfiguration, false);
                });
        }

        public override Sound? CompletedSound => Sound.RecordSaveSucceeded;

        public override bool CanNavigateTo(WorkflowStep step)
        {
            if (!base.CanNavigateTo(step))
                return false;

            // The multiple-receipt print step is allowed only when device config enables receipt
            // printing, a V3 receipt template is set and the device reports it can print. Any
            // other step passes once the base check passes.
            if (ViewOrReferenceViewIs(step, MobileViews.PrintMultipleReceipts))
                return ShouldShowPrintMultipleReceiptsScreen;

            return true;
        }

        /// <summary>
        /// Reading this also triggers the EligibleDeliveries load.
        /// </summary>
        public MessageWithDetails Instructions => new(
            EligibleDeliveries.HasItems() ? LocalizableStrings.SelectDeliveries : LocalizableStrings.ThereAreNoUnsignedDeliveries, null);

        bool ShouldShowPrintMultipleReceiptsScreen => deviceConfig.EnableSmartphoneDeliveryReceiptPrinting && HasDeliveryReceiptTemplate && capabilities.CanPrint;
        bool HasDeliveryReceiptTemplate => deviceConfig.PrintingDeliveryReceiptTemplate_V3.HasValue();

        public bool ShowDeferredActionsWarning => false;

        public override bool LastViewMenuLabelIsSave => true;

        /// <summary>
        /// Action data is looked up by these strings, so changing one means values stored under the
        /// old string are no longer found.
        /// </summary>
        private static class DataKey
        {
            public static readonly ActionDataType.ActionDataIndex<List<IDeliverySummary>> EligibleDeliveries = new("ActionDataType_SignMultipleRecords_EligibleDeliveries");
            public static readonly ActionDataType.ActionDataIndex<List<IDeliverySummary>> SelectedDeliveries = new("ActionDataType_SignMultipleRecords_SelectedDeliveries");
            public static readonly ActionDataType.ActionDataIndex<bool> SyncWithoutSignature = new("ActionDataType_SignMultipleRecords_SyncWithoutSignature");
            public static readonly ActionDataType.ActionDataIndex<string> SignersName = new("ActionDataType_SignMultipleRecords_SignersName");
            public static readonly ActionDataType.ActionDataIndex<SignatureData> SignatureData = new("ActionDataType_SignMultipleRecords_Signature");
        }
    }
}
