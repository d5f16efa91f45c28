/*
 * Defines an asset-entry action that records assets moved at a FOT location. On save it passes
 * itself to CustomersService, which is resolved from the IoC container in the constructor. Each
 * read of EnterAssetsOptions builds a new options object showing the holder's display name and
 * using action-based lookup.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Actions.FOT
{
    public class MoveAssetsAction : EnterAssetsAction
    {
        private readonly CustomersService service;
        /// <summary>
        /// Not serialized. This class never assigns it, so it stays null unless a subclass sets it
        /// through the protected setter.
        /// </summary>
        [JsonIgnore] public IAssetEntryProcessor AssetEntryProcessor { get; protected set; }

        public MoveAssetsAction(
            MobileAction action,
            ActionConfig config,
            ActionState state,
            IGeolocationService geolocationService)
            : base(action, config, state, geolocationService)
        {
            this.service = IoC.Resolve<CustomersService>();
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            await service.CreateAssetsMovedByFot(this);
        }

        /// <summary>
        /// Read on each access from the action's "ShowNoChange" option.
        /// </summary>
        public bool ShowNoChange => this.GetOption<bool>("ShowNoChange");

        /// <summary>
        /// A new options object is built on every read, so AssetEntryProcessor's current value is
        /// captured. Subclasses can also change the returned object without affecting later reads.
        /// </summary>
        public override EnterAssetsOptions EnterAssetsOptions => new()
        {
            Rows =
            [
                new LabelValueRow
                {
                    Label = action => LocalizableStrings.LabelFotLocation,
                    Value = action => action.GetActionData<Holder>(ActionDataType.Holder)?.DisplayName
                },
            ],
            ScanOptions = new AssetsEntryOptions
            {
                AssetEntryProcessor = AssetEntryProcessor,
                LookupType = LookupTypes.LookupByAction
            }
        };
    }
}
