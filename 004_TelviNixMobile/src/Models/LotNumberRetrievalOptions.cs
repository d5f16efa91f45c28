namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Represents the valid options for when to get lot numbers for fill actions.
    /// </summary>
    public enum LotNumberRetrievalOptions
    {
        /// <summary>
        /// Says whether the lot number is fetched before the fill is saved or while it is being
        /// saved.
        /// </summary>
        BeforeFillSave = 0,
        DuringFillSave = 1
    }
}
