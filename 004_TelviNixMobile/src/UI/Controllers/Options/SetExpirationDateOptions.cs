/*
 * Holds the expiration date that a date-setting view starts from.
 */
using System;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class SetExpirationDateOptions : IControllerOptions
    {
        public DateTime? ExpirationDate { get; set; }

        public static SetExpirationDateOptions From(DateTime? expirationDate)
        {
            // A null date becomes now; ToLocalTime leaves Local values unchanged but converts Utc
            // and Unspecified values as UTC.
            expirationDate ??= DateTime.Now;
            return new SetExpirationDateOptions
            {
                ExpirationDate = expirationDate.Value.ToLocalTime()
            };
        }
    }
}
