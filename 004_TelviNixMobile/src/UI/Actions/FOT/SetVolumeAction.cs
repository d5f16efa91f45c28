/*
 * Specializes the move-assets action for setting volume. It installs a
 * SetVolumeAssetEntryProcessor, switches asset lookup to Local, and saves through AssetsService
 * rather than CustomersService.
 */
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Actions.FOT
{
    public class SetVolumeAction : MoveAssetsAction
    {
        /// <summary>
        /// Separate from the base class's private service field of the same name, which holds a
        /// CustomersService.
        /// </summary>
        private readonly AssetsService service;

        public SetVolumeAction(
            MobileAction action,
            ActionConfig config,
            ActionState state,
            IGeolocationService geolocationService)
            : base(action, config, state, geolocationService)
        {
            this.service = IoC.Resolve<AssetsService>();
            // Assigned after the base constructor has run, so options built later pick up this
            // processor.
            this.AssetEntryProcessor = IoC.Resolve<SetVolumeAssetEntryProcessor>();
        }

        public override EnterAssetsOptions EnterAssetsOptions
        {
            get
            {
                var result = base.EnterAssetsOptions;
                // The base getter returns a fresh object, so changing its lookup type affects only
                // this result.
                result.ScanOptions.LookupType = LookupTypes.Local;
                return result;
            }
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            await service.CreateVolumeSetByFot(this);
        }
    }
}
