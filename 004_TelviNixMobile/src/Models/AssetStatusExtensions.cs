namespace TelviNix.Mobile.Models
{
    public static class AssetStatusExtensions
    {
        public static bool CanEdit(this AssetStatus status)
        {
            // Only Active and Lost assets can be edited; every other status blocks editing.
            return status == AssetStatus.Active || status == AssetStatus.Lost;
        }

        public static bool CannotEdit(this AssetStatus status)
        {
            return !status.CanEdit();
        }
    }
}
