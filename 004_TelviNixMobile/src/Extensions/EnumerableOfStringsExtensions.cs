using System.Linq;

namespace TelviNix.Mobile.Extensions;

public static class EnumerableOfStringsExtensions
{
    public static string Coalesce(this string[] strings)
    {
        // Returns null when no entry has a value, even though the signature is non-nullable.
        return strings.FirstOrDefault(s => s.HasValue())!;
    }
}
