/*
 * Outcome of a validation with an optional message. IsInvalid is only a negated view of IsValid,
 * so a default instance counts as invalid.
 */
namespace TelviNix.Mobile.Core.Validators;

public class ValidationResult
{
	public bool IsValid { get; set; }
	public bool IsInvalid
	{
		get { return !IsValid; }
		// The private setter lets Invalid set it in an object initializer.
		private set { IsValid = !value; }
	}

	public string ErrorMessage { get; set; }
	public bool IsErrorMessageDiscretionary { get; set; }

	public static ValidationResult Valid() => new ValidationResult { IsValid = true };
	public static ValidationResult Invalid(string errorMessage) => new ValidationResult { IsInvalid = true, ErrorMessage = errorMessage };
}
