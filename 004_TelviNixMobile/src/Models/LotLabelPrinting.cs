namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Represents the valid LotLabelPrintingModes
    /// </summary>
    public enum LotLabelPrintingMode
    {
        /// <summary>
        /// Says whether only the standard labels or every lot label is printed.
        /// </summary>
        Standard = 0,
        AllLotLabels = 1
    }

    /// <summary>
    /// Represents the valid types of Lot labels
    /// </summary>
    public enum LotLabelType
    {
        /// <summary>
        /// Says what a printed lot label identifies.
        /// </summary>
        Lot = 0,
        AssetFamily = 1,
        Rack = 2
    }
}
