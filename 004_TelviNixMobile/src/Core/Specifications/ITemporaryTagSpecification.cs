using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// Checks whether a tag falls in one of the temporary tag ranges; the result is a
/// <see cref="TemporaryTagValidationResult"/>.
/// </summary>
public interface ITemporaryTagSpecification : ISpecification<TemporaryTagEntry>
{
}
