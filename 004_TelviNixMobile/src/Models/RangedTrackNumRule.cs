namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A range of tracking numbers: the tag starts with EffectivePrefix and the digits after it lie
    /// between the boundaries. A rule with a country or issuer code belongs to the composite
    /// format, any other to the standard format.
    /// </summary>
    public class RangedTrackNumRule
    {
        public int Id { get; set; }
        public AssetClass AppliesTo { get; set; }
        public int? AssetFamilyId { get; set; }
        public RangedTrackNumCode CountryCode { get; set; }
        public RangedTrackNumCode IssuerCode { get; set; }
        public string Prefix { get; set; }
        public decimal LowerBoundary { get; set; }
        public decimal UpperBoundary { get; set; }

        /// <summary>
        /// Zero or less leaves the length free.
        /// </summary>
        public int TotalLength { get; set; }

        public TrackNumRangeFormat RangeFormat => CountryCode != null || IssuerCode != null
            ? TrackNumRangeFormat.CompositeReferenceCodes
            : TrackNumRangeFormat.Standard;

        /// <summary>
        /// Country code, issuer code and prefix joined, each left out when missing.
        /// </summary>
        public string EffectivePrefix => $"{CountryCode?.Code}{IssuerCode?.Code}{Prefix}";
    }
}
