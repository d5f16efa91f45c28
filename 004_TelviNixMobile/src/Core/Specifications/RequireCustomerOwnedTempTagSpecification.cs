/*
 * Requires a final scan to be a customer-owned temporary tag, checking in order for an empty
 * value, a value the temporary-tag specification does not match, a returns-only temporary tag, and
 * finally the customer-owned type. Each failure stores its own localized message in ErrorMessage,
 * which every call resets first.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class RequireCustomerOwnedTempTagSpecification : IRequireCustomerOwnedTempTagSpecification
    {
        private readonly ITemporaryTagSpecification temporaryTagSpec;
        private string? errorMessage;

        public RequireCustomerOwnedTempTagSpecification(ITemporaryTagSpecification temporaryTagSpec)
        {
            this.temporaryTagSpec = temporaryTagSpec;
        }

        public string? ErrorMessage
        {
            get => errorMessage;
        }

        public bool IsSatisfiedBy(string? scannedBarcode)
        {
            this.errorMessage = null;

            if(scannedBarcode.DoesNotHaveValue())
            {
                this.errorMessage = LocalizableStrings.FinalScanRequiresCustomerOwnedTempTag;

                return false;
            }

            // The pattern variable is only assigned when the type test succeeds, so the later
            // checks can use it because this guard returns first otherwise.
            if(temporaryTagSpec.IsSatisfiedBy(new TemporaryTagEntry() { TagValue = scannedBarcode }) is not TemporaryTagValidationResult temporaryTagValidationResult || !temporaryTagValidationResult.TemporaryTagMatched)
            {
                this.errorMessage = LocalizableStrings.FinalScanCannotBePermanentBarcode;

                return false;
            }

            if(temporaryTagValidationResult.MatchedTagType == TemporaryTagType.TemporaryTagsForReturns)
            {
                this.errorMessage = LocalizableStrings.FinalScanCannotBeReturnOnlyTempTag;

                return false;
            }

            if(temporaryTagValidationResult.MatchedTagType == TemporaryTagType.TemporaryTagsForCustomerOwned)
            {
                return true;
            }

            // Any other matched temporary tag type ends here with the same message as an empty
            // scan.
            this.errorMessage = LocalizableStrings.FinalScanRequiresCustomerOwnedTempTag;

            return false;
        }
    }
}
