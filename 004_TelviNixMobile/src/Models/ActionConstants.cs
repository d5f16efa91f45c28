namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Ids of the actions that add an asset, a container or a bundle, for the tag range check.
    /// </summary>
    public static class ActionConstants
    {
        public const int Asset = 0;
        public const int AssetDot = 145;
        public const int AssetSowGood = 4;
        public const int AssetCylinder = 1;
        public const int AssetBundle = 101;
        public const int AssetSwitchBundle = 63;
    }
}
