/*
 * A named decimal entry line whose Measurement starts with only a unit of measure set.
 */
namespace TelviNix.Mobile.Models
{
    public class DecimalLine
    {
        public DecimalLine(string displayName, string associationKey, UnitOfMeasure unitOfMeasure)
        {
            DisplayName = displayName;
            AssociationKey = associationKey;
            Measurement = new Measurement
            {
                UnitOfMeasure = unitOfMeasure
            };
        }

        public string DisplayName { get; set; }
        
        /// <summary>
        /// Fixed at construction, unlike the settable name and measurement.
        /// </summary>
        public string AssociationKey { get; }

        public Measurement Measurement { get; set; }
    }
}
