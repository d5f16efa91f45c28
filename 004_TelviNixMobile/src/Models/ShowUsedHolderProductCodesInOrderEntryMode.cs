namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the possible combination of options for showing Holder product codes based on the enumerable collection
    /// and the value of ShowUsedHolderProductCodesInOrderEntryMode.
    /// </summary>
    public enum ShowUsedHolderProductCodesInOrderEntryMode
    {
        /// <summary>
        /// Default value. Show all used holder product codes for the holder in the drop down picker in order entry mode.
        /// </summary>
        ShowAll = 0,

        /// <summary>
        /// Show all used holder product codes for the holder in the drop down picker except all EMPTY holders in order entry mode.
        /// </summary>
        ShowAllExceptEmpty = 1,

        /// <summary>
        /// Do not show Used Holder Product Codes in order entry mode.
        /// </summary>
        Disabled = 2,
    }
}
