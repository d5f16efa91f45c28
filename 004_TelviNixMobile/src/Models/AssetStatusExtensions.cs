namespace TelviNix.Mobile.Models
{
    public static class AssetStatusExtensions
    {
        public static bool CanEdit(this AssetStatus status)
        {
            // Only Available and Lost assets can be edited; every other status blocks editing.
            return status == AssetStatus.Available || status == AssetStatus.Lost;
        }

        public static bool CannotEdit(this AssetStatus status)
        {
            return !status.CanEdit();
        }
    }
}
