using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// One or more e-mail addresses separated by commas or semicolons; every one must be well formed,
/// and at least one must be given.
/// </summary>
public class ValidEmailSpecification
{
    private static readonly Regex AddressPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

    public bool IsSatisfiedBy(string emails)
    {
        if (emails.DoesNotHaveValue())
        {
            return false;
        }

        var addresses = emails.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(a => a.Trim())
            .Where(a => a.Length > 0)
            .ToList();

        return addresses.Count > 0 && addresses.All(AddressPattern.IsMatch);
    }
}
