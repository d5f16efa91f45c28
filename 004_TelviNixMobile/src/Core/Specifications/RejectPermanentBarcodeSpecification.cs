/*
 * Accepts a scanned barcode only when it is empty or the temporary-tag specification matches it as
 * a temporary tag, recording a localized error otherwise. Each call clears the previous message,
 * so ErrorMessage reflects only the latest call.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class RejectPermanentBarcodeSpecification : IRejectPermanentBarcodeSpecification
    {
        private readonly ITemporaryTagSpecification temporaryTagSpec;
        private string? errorMessage;

        public RejectPermanentBarcodeSpecification(ITemporaryTagSpecification temporaryTagSpec)
        {
            this.temporaryTagSpec = temporaryTagSpec;
        }

        public string? ErrorMessage
        {
            get => this.errorMessage;
        }

        public bool IsSatisfiedBy(string? scannedBarcode)
        {
            this.errorMessage = null;

            //It's fine if no values were entered, other validations will handle that
            if (scannedBarcode.DoesNotHaveValue())
            {
                return true;
            }

            //It's only okay if the tag is one of the temporary barcodes
            if(temporaryTagSpec.IsSatisfiedBy(new TemporaryTagEntry() { TagValue = scannedBarcode }) is TemporaryTagValidationResult result && result.TemporaryTagMatched)
            {
                return true;
            }

            this.errorMessage = LocalizableStrings.PermanentBarcodeNotAllowedForTemporaryAssetRegistration;

            return false;
        }
    }
}
