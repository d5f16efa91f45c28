/*
 * Checks a scanned barcode against a customer-owned temporary tag rule, with an error message.
 */
namespace TelviNix.Mobile.Core.Specifications;

public interface IRequireCustomerOwnedTempTagSpecification
{
    string ErrorMessage { get; }
    bool IsSatisfiedBy(string scannedBarcode);
}
