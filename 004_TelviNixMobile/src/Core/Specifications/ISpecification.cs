/*
 * A generic check that returns a ValidationResult rather than a plain boolean.
 */
using TelviNix.Mobile.Core.Validators;

namespace TelviNix.Mobile.Core.Specifications;

public interface ISpecification<T>
{
    ValidationResult IsSatisfiedBy(T item);
}
