/*
 * Sets expiration dates on scanned assets. Entry uses the set-expiration lookup and an entry
 * processor resolved at construction, and entered items are shown through a set-expiration
 * formatter. Saving hands the action to the assets service. The processor property is settable and
 * EnterAssetsOptions reads it on each access, so replacing the processor changes the one used by
 * options built afterwards.
 */
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.EnteredItemFormatters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Actions
{
    public class SetExpirationDateAction : EnterAssetsAction, ICustomizeEnteredItems
    {
        private readonly AssetsService service;

        public SetExpirationDateAssetEntryProcessor AssetEntryProcessor { get; set; }

        public SetExpirationDateAction(MobileAction action,
                                       ActionConfig config,
                                       ActionState state,
                                       IGeolocationService geolocationService)
            : base(action,
                   config,
                   state,
                   geolocationService)
        {
            this.service = IoC.Resolve<AssetsService>();
            this.AssetEntryProcessor = IoC.Resolve<SetExpirationDateAssetEntryProcessor>();
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            await this.service.CreateSetExpiration(this);
        }

        public override EnterAssetsOptions EnterAssetsOptions =>
            new EnterAssetsOptions
            {
                ScanOptions = new AssetsEntryOptions
                {
                    AssetEntryProcessor = AssetEntryProcessor,
                    LookupType = LookupTypes.SetExpirationDate
                }
            };

        /// <summary>
        /// A new formatter is created on each read.
        /// </summary>
        public EnteredItemFormatter EnteredItemFormatter => new SetExpirationEnteredItemFormatter();
    }
}
