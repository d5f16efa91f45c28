namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates message types that can be displayed in a Label or for a messagebox.
    /// </summary>
    public enum MessageTypes
    {
        /// <summary>
        /// Value 2 is not used, so don't renumber.
        /// </summary>
        Unknown = 0,
        TrackNumInvalid = 1,
        CribNumberInvalid = 3,
        CribItemNumberInvalid = 4,
        LotNumberInvalid = 5,
        HolderStrInvalid = 6,
        ControlStrInvalid = 7,
        UsePointBarcodeInvalid = 8,
        PrefillNumberInvalid = 9,
        LocationStrInvalid = 10,
        ModifyingVerifiedRecordMessage = 11
    }
}
