using System;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Represents the ENTERPRISE-specified values for Temporary Tag depending on the value of IsAddNewEquipment flag
    /// </summary>
    [Flags]
    public enum TemporaryTagType
    {
        /// <summary>
        /// A flags enum, so values combine, and 3 allows temporary tags for both returns and
        /// customer-owned assets. New values must be powers of two.
        /// </summary>
        None = 0,
        /// <summary>
        /// Allows temporary tags when entering returns.
        /// </summary>
        TemporaryTagsForReturns = 1,
        

        /// <summary>
        /// Value 2 signifies that temporary tags are allowed on entering customer owned assets.
        /// </summary>
        TemporaryTagsForCustomerOwned = 2,

        /// <summary>
        /// Allows temporary tags on DOT cylinders; their tag numbers are range-checked.
        /// </summary>
        TemporaryTagsForDotCylinders = 4
    }
}
