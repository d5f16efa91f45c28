using System.Net;
using System.Net.Sockets;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// An IPv4 address written as four dotted numbers, e.g. "192.168.1.20".
/// </summary>
public class ValidIpAddressSpecification
{
    public bool IsSatisfiedBy(string value)
    {
        return value.HasValue()
            && value.Split('.').Length == 4
            && IPAddress.TryParse(value, out var address)
            && address.AddressFamily == AddressFamily.InterNetwork;
    }
}
