namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the different payment types that can be collected (corresponds to PaymentMethodId in SMS's).
    /// </summary>
    public enum PaymentMethod
    {
        /// <summary>
        /// The values must equal the PaymentMethodId values.
        /// </summary>
        Cash = 0,
        Check = 1
    }
}
