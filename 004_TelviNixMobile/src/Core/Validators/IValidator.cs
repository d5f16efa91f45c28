/*
 * Generic single-method validator; because T is contravariant, a validator for a base type can
 * stand in where a derived type is expected.
 */
namespace TelviNix.Mobile.Core.Validators;

public interface IValidator<in T>
{
    ValidationResult Validate(T dateTime);
}
