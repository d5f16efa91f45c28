/*
 * Wraps a single flag reporting the outcome of a validation.
 */
namespace TelviNix.Mobile.Core.Responses
{
    public class ValidateResponse
    {
        public ValidateResponse(bool isValid)
        {
            IsValid = isValid;
        }

        public bool IsValid { get; set; }
    }
}
