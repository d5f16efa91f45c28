/*
 * Converts a search result's server message into a validation result. No message gives valid. A
 * discretionary message gives valid, flagged discretionary, with the text attached. Any other
 * message gives invalid with that text.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class AssetDoesNotHaveServerErrorSpecification : ISpecification<AssetSearchResult>
    {
        public ValidationResult IsSatisfiedBy(AssetSearchResult item)
        {
            if (item.ServerMessage.HasValue() && item.IsServerMessageDiscretionary)
                return new ValidationResult { IsValid = true, IsErrorMessageDiscretionary = true, ErrorMessage = item.ServerMessage };

            if (!item.ServerMessage.HasValue())
                return ValidationResult.Valid();

            return ValidationResult.Invalid(item.ServerMessage);
        }
    }
}
