namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Indicates whether to process a one-dimensional barcode range or a two-dimensional barcode range
    /// </summary>
    public enum TrackNumRangeFormat
    {
        /// <summary>
        /// No explicit values are set, so Composite is 0 and reordering would change the stored
        /// values.
        /// </summary>
        Composite, // Represents a two-dimensional barcode, typically 2D (e.g. STUFF ### STUFF ###)
        Standard, // Represents a one-dimensional barcode, typically 1D (e.g. ####)

        /// <summary>
        /// The composite format, whose first six characters are a country code and an issuer code.
        /// </summary>
        CompositeReferenceCodes = Composite
    }
}
