namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Holds consts representing allowed values of <see cref="TakePictureSourceType.HandoffSequence"/>
    /// </summary>
    public static class HandoffSequence
    {
        /// <summary>
        /// Says whether assets are scanned before or after the customer's details are entered.
        /// </summary>
        public const int ScanAssetsFirst = 0;
        public const int EnterCustomerInfoFirst = 1;
    }
}
