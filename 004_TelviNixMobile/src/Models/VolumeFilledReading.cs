namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Simple <see cref="IVolumeReading"/> implementation that only contains the VolumeFilled measurement.
    /// </summary>
    public class VolumeFilledReading : IVolumeReading
    {
        /// <summary>
        /// Setup the instance and the contained VolumeFilled measurement.
        /// </summary>
        public VolumeFilledReading(decimal volumeFilled)
        {
            // The value is stored as given; no range is enforced.
            this.VolumeFilled = volumeFilled;
        }

        /// <summary>
        /// Volume based (containers) measurement representing the physical volume filled by a product.
        /// </summary>
        public decimal VolumeFilled { get; set; }
    }
}
