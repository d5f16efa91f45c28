/*
 * Holds how often simple scanning saves crash recovery data, counted in assets, with a default of
 * every 10.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class SimpleScanAssetsOptions
    {
        private const int DefaultSaveCrashRecoveryEveryXAssets = 10;

        private SimpleScanAssetsOptions(int saveCrashRecoveryEveryXAssets)
        {
            SaveCrashRecoveryEveryXAssets = saveCrashRecoveryEveryXAssets;
        }

        public int SaveCrashRecoveryEveryXAssets { get; set; }

        /// <summary>
        /// A null config gives the default, a config whose setting is null also falls back to 10,
        /// and each call builds a new instance.
        /// </summary>
        public static SimpleScanAssetsOptions From(GenericConfig genericConfig)
        {
            return genericConfig == null
                ? Default
                : new SimpleScanAssetsOptions(genericConfig?.SimpleScanSaveCrashRecoveryEveryXAssets ?? DefaultSaveCrashRecoveryEveryXAssets);
        }

        public static SimpleScanAssetsOptions Default => new(DefaultSaveCrashRecoveryEveryXAssets);
    }
}
