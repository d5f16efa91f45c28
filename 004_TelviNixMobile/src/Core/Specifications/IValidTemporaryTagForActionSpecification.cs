/*
 * Validates a temporary tag entry through ISpecification and adds an error message.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

public interface IValidTemporaryTagForActionSpecification : ISpecification<TemporaryTagEntry>
{
    string ErrorMessage { get; }
}
