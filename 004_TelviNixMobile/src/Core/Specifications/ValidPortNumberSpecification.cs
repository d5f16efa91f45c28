namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A TCP port number from 1 to 65535.
/// </summary>
public class ValidPortNumberSpecification
{
    public bool IsSatisfiedBy(string value)
    {
        return int.TryParse(value, out var port) && port >= 1 && port <= 65535;
    }
}
