namespace TelviNix.RestApi.Interface.Common
{
    public enum AssetMovement
    {
        Delivered,
        Returned,

        /// <summary>
        /// The same values under the names used for shipping and returning.
        /// </summary>
        Ship = Delivered,
        Return = Returned
    }
}
