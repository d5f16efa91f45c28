/*
 * Handles containers scanned during physical inventory: non-containers pass straight through, and
 * a container always comes back accepted, but its contents are handled per config. With container
 * counting on, contents are dropped only if some contained asset carries a server message; with it
 * off the user is always told to scan the contents one by one.
 */
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors
{
    public class PhysicalInventoryAssetEntryProcessor : IAssetEntryProcessor
    {
        readonly DeviceConfig deviceConfig;
        readonly IVibrationProvider vibrationProvider;

        public PhysicalInventoryAssetEntryProcessor()
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            vibrationProvider = IoC.Resolve<IVibrationProvider>();
        }

        public RfidScanAcceptance? AcceptRfidScansOverride => RfidScanAcceptance.SingleScanOnly;
        
        public async Task<bool> ProcessAsync(AssetEntryProcessorParameters parameters)
        {
            if (!parameters.ItemEntryResult.IsContainer)
            {
                return true;
            }

            if (deviceConfig.EnableCountOfContainerAssetsDuringInventory)
            {
                // A failed container cast or a null contents list counts as zero, so no warning is
                // shown.
                var containerAssetsWithWarnings = (parameters.ItemEntryResult.Asset as ContainerEntry)?
                    .AssetsInContainer?.Count(a => a.ServerMessage.HasValue());

                // Example: a container holding five assets, two with server messages, loses all
                // five contents and the message reports 2.
                if ((containerAssetsWithWarnings ?? 0) > 0)
                {
                    ((ContainerEntry)parameters.ItemEntryResult.Asset).AssetsInContainer.Clear();
                    parameters.Adapter.PlaySound(Sound.ActionNeeded);
                    vibrationProvider.VibrateActionNeeded();

                    await parameters.Adapter.ShowErrorMessageAsync(
                        LocalizableStrings
                            .PhysicalInventoryX0AssetsWithIssuesScanContainerAssetIndividually
                            .FormatUsing(containerAssetsWithWarnings),
                        LocalizableStrings.PhysicalInventoryContainerAssetsNotAdded);
                }
                return true;
            }
            
            // Here the contents list is left as it is; only the dialog is shown before the
            // container is accepted.
            parameters.Adapter.PlaySound(Sound.ActionNeeded);
            vibrationProvider.VibrateActionNeeded();

            await parameters.Adapter.ShowErrorMessageAsync(
                LocalizableStrings.PhysicalInventoryScanContainerAssetIndividually,
                LocalizableStrings.PhysicalInventoryContainerAssetsNotAdded);

            return true;
        }
    }
}
