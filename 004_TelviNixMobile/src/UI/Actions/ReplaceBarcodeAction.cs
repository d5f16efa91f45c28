/*
 * Replaces an asset's barcode. The user picks an existing asset through the key-field flow, and
 * the old and new tags are kept in the action's data under typed keys. The overrides require a
 * found asset, always show possible assets, do not force a tag scan, and accept containers,
 * bundles, packs, regular assets and bulk tanks. Saving creates the replace record against the
 * session's default location. GetTransferActionRequest stamps the new tag onto the entered assets
 * before building the request.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.UI.Actions
{
    public class ReplaceBarcodeAction : KeyFieldAction
    {
        public static class DataKey
        {
            /// <summary>
            /// Public typed indexes tie each stored entry to its value type, so GetActionData and
            /// SetActionData calls made with these keys stay type-matched.
            /// </summary>
            public static readonly ActionDataType.ActionDataIndex<string> OldTag = new ActionDataType.ActionDataIndex<string>("OldTag");
            public static readonly ActionDataType.ActionDataIndex<ScannedItem> NewTag = new ActionDataType.ActionDataIndex<ScannedItem>("NewTag");
        }

        private readonly AssetsService service;
        private readonly IPreferencesManager preferencesManager;
        private readonly DeviceConfig deviceConfig;

        public ReplaceBarcodeAction(MobileAction action,
                             ActionConfig config,
                             ActionState state,
                             IGeolocationService geolocationService)
            : base(action,
                   config,
                   state,
                   geolocationService)
        {
            this.service = IoC.Resolve<AssetsService>();
            this.preferencesManager = IoC.Resolve<IPreferencesManager>();
            this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        public override bool RequiresAssetToBeFound => true;

        /// <summary>
        /// Partial matches are allowed when the replace-barcode setting asks for them, or when
        /// partial matching on key identifiers is not disabled for add-new; for example, with both
        /// flags false the result is false || true, so they are still allowed.
        /// </summary>
        public override bool AllowPartialMatches => this.deviceConfig.ShowPartialMatchesDuringReplaceBarcode || !this.deviceConfig.DisablePartialMatchingOnKeyIdentifiersDuringAddNew;

        public override bool MustScanTag => false;

        public override string ChooseAssetInstruction => LocalizableStrings.ReplaceBarcodeChooseAssetInstruction;

        /// <summary>
        /// The key field is used only for the online subtype.
        /// </summary>
        public override bool ActionSubTypeUsesKeyField => this.IsActionOnline;

        public override bool AlwaysShowPossibleAssets => true;

        public ScannedItem NewTag
        {
            get => this.GetActionData<ScannedItem>(ReplaceBarcodeAction.DataKey.NewTag);
            set => this.SetActionData(ReplaceBarcodeAction.DataKey.NewTag, value);
        }

        public string OldTag
        {
            get => this.GetActionData<string>(ReplaceBarcodeAction.DataKey.OldTag);
            set => this.SetActionData(ReplaceBarcodeAction.DataKey.OldTag, value);
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            var relatedToLocationId = this.preferencesManager.AuthenticationSession.DefaultLocationTId;
            var locationService = IoC.Resolve<LocationRepository>();
            var relatedToLocation = locationService.GetLocation(relatedToLocationId);
            await this.service.CreateReplaceBarcodeRecord(this, relatedToLocation);
        }

        public override bool SupportsContainers => true;

        public override bool SupportsBundles => true;

        public override bool SupportsPacks => true;

        public override bool SupportsRegularAssets => true;

        public override bool SupportsBulkTanks => true;

        public bool IsActionOnline => this.SubType == ActionSubType.ReplaceBarcodeOnline;

        public override TransferActionRequest GetTransferActionRequest()
        {
            // Every entered asset gets the scanned new tag. When no new tag is stored, or its Tag
            // is null, each asset keeps its own tag.
            this.Assets.ToList()
                .ForEach(x => x.Tag = this.GetActionData<ScannedItem>(ReplaceBarcodeAction.DataKey.NewTag)?.Tag ?? x.Tag);
            // TransferActionId must have a value here, since reading .Value on an empty nullable
            // throws.
            return new TransferActionRequest { ActionId = this.TransferActionId.Value, Assets = this.Assets.ToList() };
        }
    }
}
