/*
 * Scan specification that accepts any scanned value and, having nothing to reject, supplies no
 * error message.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class AnyScanStringSpecification : BaseValidScanSpecification
    {
        public override bool IsSatisfiedBy(ScannedItem scanned)
        {
            return true;
        }

        public override string? LocalizedErrorMessageFor(ScannedItem scanned)
        {
            return null;
        }
    }
}
