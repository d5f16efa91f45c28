/*
 * Reads the resolution-code tristate from device config: the search row shows unless the setting
 * is Hidden, and a code counts as required only when the setting is Required.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers;

public static class DeviceConfigExtensions
{
    public static bool ShowResolutionCodeSearchRow( this DeviceConfig deviceConfig ) => deviceConfig.CollectResolutionCodeForMaintenanceServiceItemsFeature != FeatureTristateOptions.Hidden;

    /// <summary>
    /// True for every setting other than Required, including Hidden.
    /// </summary>
    public static bool ResolutionCodeIsNotRequired( this DeviceConfig deviceConfig ) => !ResolutionCodeIsRequired( deviceConfig );

    public static bool ResolutionCodeIsRequired( this DeviceConfig deviceConfig ) => deviceConfig.CollectResolutionCodeForMaintenanceServiceItemsFeature == FeatureTristateOptions.Required;
}
